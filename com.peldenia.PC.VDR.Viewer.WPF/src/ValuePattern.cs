/*
 * Maps a recorded value and its series colour to the fill brush, stroke brush and pattern geometry
 * used to draw it, with one pattern each for seat states, booleans and floats. The abstract
 * ValuePattern base implements IValuePattern by wrapping its four abstract methods in WPF
 * converters. XAML bindings can therefore pass in the value plus a colour or an element and get
 * back the brush or geometry. Pattern geometries are looked up by resource key from the element
 * that is passed in.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows;
using System.Globalization;

namespace com.peldenia.PC.VDR.Viewer.WPF
{
    /// <summary>
    /// Each chooser property exposes the matching Get method as a converter for bindings, while the
    /// Get methods can also be called directly.
    /// </summary>
    public interface IValuePattern
    {
        IMultiValueConverter FillBrushChooser
        {
            get;
        }

        IMultiValueConverter StrokeBrushChooser
        {
            get;
        }

        IMultiValueConverter PatternGeometryChooser
        {
            get;
        }

        IValueConverter DefaultFillBrushChooser
        {
            get;
        }

        Brush GetFillBrush(Object value, Color valueColor);
        Brush GetStrokeBrush(Object value, Color valueColor);
        Geometry GetPatternGeometry (Object value, FrameworkElement element);
        Brush GetDefaultFillBrush (Color color);
    };

    /// <summary>
    /// Subclasses supply only the four Get methods; the converter classes and chooser properties
    /// here are shared by all of them.
    /// </summary>
    public abstract class ValuePattern : IValuePattern
    {
        /// <summary>
        /// Each nested converter holds its owning pattern and forwards Convert to one of its Get
        /// methods; none can convert back.
        /// </summary>
        private class InternalFillBrushChooser : IMultiValueConverter
        {
            ValuePattern _vp;
            
            public InternalFillBrushChooser (ValuePattern vp)
            {
                _vp = vp;
            }

            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                // The binding must supply the raw value first and the series Color second; the
                // Color cast throws InvalidCastException if the second entry is
                // DependencyProperty.UnsetValue or another type.
                return _vp.GetFillBrush((Object)values[0], (Color)values[1]);
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                // Because this throws, these converters suit only one-way bindings.
                throw new NotImplementedException();
            }
        }

        private class InternalStrokeBrushChooser : IMultiValueConverter
        {
            ValuePattern _vp;

            public InternalStrokeBrushChooser(ValuePattern vp)
            {
                _vp = vp;
            }

            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                return _vp.GetStrokeBrush((Object)values[0], (Color)values[1]);
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        private class InternalPatternGeometryChooser : IMultiValueConverter
        {
            ValuePattern _vp;

            public InternalPatternGeometryChooser(ValuePattern vp)
            {
                _vp = vp;
            }

            public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
            {
                // The second binding entry must be the element from which the pattern resources
                // are resolved.
                return _vp.GetPatternGeometry((Object)values[0], (FrameworkElement)values[1]);
            }

            public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        private class InternalDefaultFillBrushChooser : IValueConverter
        {
            ValuePattern _vp;

            public InternalDefaultFillBrushChooser(ValuePattern vp)
            {
                _vp = vp;
            }

            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
            {
                return _vp.GetDefaultFillBrush((Color)value);
            }

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
            {
                throw new NotImplementedException();
            }
        }

        public abstract Brush GetFillBrush(Object value, Color valueColor);
        public abstract Brush GetStrokeBrush(Object value, Color valueColor);
        public abstract Geometry GetPatternGeometry(Object value, FrameworkElement element);
        public abstract Brush GetDefaultFillBrush (Color color);

        /// <summary>
        /// Each read builds a new converter bound to this pattern, so bindings do not share
        /// converter instances.
        /// </summary>
        public IMultiValueConverter FillBrushChooser
        {
            get { return new InternalFillBrushChooser(this); }
        }

        public IMultiValueConverter StrokeBrushChooser
        {
            get { return new InternalStrokeBrushChooser(this); }
        }

        public IMultiValueConverter PatternGeometryChooser
        {
            get { return new InternalPatternGeometryChooser(this); }
        }

        public IValueConverter DefaultFillBrushChooser
        {
            get { return new InternalDefaultFillBrushChooser(this); }
        }
    }

    /// <summary>
    /// Only OCCUPIED_BUCKLED is filled, at reduced opacity; the two mixed states show only an
    /// outline in the value colour plus a hatch.
    /// </summary>
    public class SeatStatePattern : ValuePattern
    {
        /// <summary>
        /// The cast throws InvalidCastException unless value is a boxed SeatState.
        /// </summary>
        public override Brush GetFillBrush(Object value, Color valueColor)
        {
            SeatStateRecord.SeatState state = (SeatStateRecord.SeatState)value;
            
            switch (state)
            {
                case SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED:
                case SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED:
                case SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED:
                    return new SolidColorBrush(Colors.Transparent);
                case SeatStateRecord.SeatState.OCCUPIED_BUCKLED:
                    return GetDefaultFillBrush(valueColor);
            }

            // Reached only for a SeatState number outside the four listed members, such as one
            // cast from an integer; the caller then gets no brush.
            return null;
        }

        public override Brush GetStrokeBrush(Object value, Color valueColor)
        {
            SeatStateRecord.SeatState state = (SeatStateRecord.SeatState)value;
            // Only the two mixed states get a visible stroke; the fully empty and fully occupied
            // states get a transparent stroke.
            switch (state)
            {
                case SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED:
                case SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED:
                    return new SolidColorBrush(valueColor);
                case SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED:
                case SeatStateRecord.SeatState.OCCUPIED_BUCKLED:
                    return new SolidColorBrush(Colors.Transparent);
            }

            return null;
        }

        public override Geometry GetPatternGeometry (Object value, FrameworkElement element)
        {
            SeatStateRecord.SeatState state = (SeatStateRecord.SeatState)value;
            switch (state)
            {
                case SeatStateRecord.SeatState.OCCUPIED_UNBUCKLED:
                    // FindResource searches upward from element and throws if the key is not
                    // found, so each pattern key must be defined within its reach.
                    return (Geometry)element.FindResource("PatternHatched");
                case SeatStateRecord.SeatState.UNOCCUPIED_BUCKLED:
                    return (Geometry)element.FindResource("PatternCrosshatched");
                case SeatStateRecord.SeatState.UNOCCUPIED_UNBUCKLED:
                case SeatStateRecord.SeatState.OCCUPIED_BUCKLED:
                    return (Geometry)element.FindResource("PatternBox");
            }

            return null;
        }

        public override Brush GetDefaultFillBrush (Color color)
        {
            // Color is a struct, so this changes only the local copy; 255 × 0.3 comes to 76.5, and
            // Math.Round's default to-even rounding gives alpha 76 of 255.
            color.A = (byte)Math.Round(255.0 * 0.3);
            return new SolidColorBrush(color);
        }

        /// <summary>
        /// Shared instance for callers that need no separate pattern object; the class can still be
        /// constructed freely.
        /// </summary>
        public static readonly SeatStatePattern Instance = new SeatStatePattern();
    }

    public class BoolPattern : ValuePattern
    {
        public override Brush GetFillBrush(Object value, Color valueColor)
        {
            // Unboxing throws unless value is a boxed bool; false draws nothing and true draws the
            // default fill.
            bool val = (bool)value;

            if (!val)
                return new SolidColorBrush(Colors.Transparent);
            else
                return GetDefaultFillBrush(valueColor);
        }

        /// <summary>
        /// Boolean bars never get an outline, whatever their value.
        /// </summary>
        public override Brush GetStrokeBrush(Object value, Color valueColor)
        {
            return new SolidColorBrush(Colors.Transparent);
        }

        public override Geometry GetPatternGeometry (Object value, FrameworkElement element)
        {
            return (Geometry)element.FindResource("PatternBox");
        }
        public override Brush GetDefaultFillBrush (Color color)
        {
            // 255 × 0.75 = 191.25, which rounds to alpha 191, a stronger fill than the seat-state
            // alpha of 76.
            color.A = (byte)Math.Round(255.0 * 0.75);
            return new SolidColorBrush(color);
        }

        public static readonly BoolPattern Instance = new BoolPattern();
    }

    /// <summary>
    /// Ignores the value entirely: fill and stroke are both the series colour, and the geometry is
    /// always the box.
    /// </summary>
    public class FloatPattern : ValuePattern
    {
        public override Brush GetFillBrush(Object value, Color valueColor)
        {
            return new SolidColorBrush(valueColor);
        }

        public override Brush GetStrokeBrush(Object value, Color valueColor)
        {
            return new SolidColorBrush(valueColor);
        }

        public override Geometry GetPatternGeometry (Object value, FrameworkElement element)
        {
            return (Geometry)element.FindResource("PatternBox");
        }

        public override Brush GetDefaultFillBrush(Color color)
        {
            // Unlike in the other patterns, the colour keeps its own alpha here.
            return new SolidColorBrush(color);
        }

        public static readonly FloatPattern Instance = new FloatPattern();
    }
}
