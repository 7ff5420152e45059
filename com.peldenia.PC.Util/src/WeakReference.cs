/*
 * Wraps a non-generic weak reference with typed access and an optional factory that refills the
 * target once it is gone. Every constructor funnels into the one taking a weak reference and a
 * command. Those given only a command start with no target, so the first read calls it.
 */
using System;

namespace com.peldenia.PC.Util
{
	public class WeakReference<T> where T : class
	{
		/// <summary>
		/// Called by the Target getter whenever no live T is held; when null, Target returns null.
		/// </summary>
		private Func<T> _resurrectionCommand;

		private WeakReference _encRef = null;

		public WeakReference( T target ) : this( new WeakReference( target ) ) { }
		public WeakReference( T target, bool trackResurrection ) : this ( new WeakReference( target, trackResurrection ) ) { }
		public WeakReference( WeakReference encapsulate ) : this( encapsulate, null ) { }

		public WeakReference( T target, Func<T> resurrectionCommand ) : this( new WeakReference( target ), resurrectionCommand ) { }
		public WeakReference( T target, bool trackResurrection, Func<T> resurrectionCommand ) : this( new WeakReference( target, trackResurrection ), resurrectionCommand ) { }

		// Constructors using Resurrection Command with weak reference allready set to null
		public WeakReference( Func<T> resurrectionCommand ) : this( new WeakReference( null ), resurrectionCommand ) { }
		public WeakReference( bool trackResurrection, Func<T> resurrectionCommand ) : this( new WeakReference( null, trackResurrection ), resurrectionCommand ) { }

		public WeakReference( WeakReference encapsulate, Func<T> resurrectionCommand )
		{
			ResurrectionCommand = resurrectionCommand;
			_encRef = encapsulate;
		}

		public Func<T> ResurrectionCommand { get { return _resurrectionCommand; } set { _resurrectionCommand = value; } }

		#region Forwarded properties
		/// <summary>
		/// Reports the wrapped reference only; the command is not called.
		/// </summary>
		public virtual bool IsAlive { get { return _encRef.IsAlive; } }

		public virtual T Target
		{
			get
			{
				// "as" also gives null for a target of another type, which calls the command too.
				T result = _encRef.Target as T;

				if ( ( result == null ) && ( ResurrectionCommand != null ) )
				{
					// The new object is held only weakly, so it can be collected again and rebuilt
					// on a later read.
					_encRef.Target = ResurrectionCommand();
				}

				return (T)_encRef.Target;
			}
			set { _encRef.Target = value; }
		}
		
		public virtual bool TrackResurrection { get { return _encRef.TrackResurrection; } }
		#endregion Forwarded properties
	}
}
