/*
 * Hands out one colour per string key, made on first request and cached, so a key keeps its
 * colour. A key that MessageID.GetColor maps, upper-cased, to a non-empty colour takes that
 * colour. Other keys get random colours, pushed away from grey by PlaceInLegalRange and redrawn
 * until CheckDistribution finds them far from every colour already cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using com.peldenia.PC.Util;

namespace com.peldenia.PC.VDR.Viewer.WPF {
    public class ColorPalette {
        static readonly byte GREY_AVOIDANCE = 0x88;
        static readonly byte MIN_COLLECTIVE_DIFFERENCE = 0x40;

        Random _rand = new Random();

        Dictionary<string, Color> _usedColors = new Dictionary<string, Color>();

        private void GenerateNewColor(string key) {
            System.Drawing.Color predefinedColor = MessageID.GetColor(key.ToUpper());
            Color newColor;
            if(predefinedColor != System.Drawing.Color.Empty) {
                newColor = Color.FromArgb(predefinedColor.A, predefinedColor.R, predefinedColor.G, predefinedColor.B);
            } else {
                byte[] bytes = new byte[3];
                _rand.NextBytes(bytes);
                // select only not too grey colors
                newColor = PlaceInLegalRange(Color.FromArgb(0xFF, bytes[0], bytes[1], bytes[2]), _rand);

                // Well known brute force mode.
                short retryCount = 1;
                while(CheckDistribution(newColor) == false) {
                    retryCount++;
                    // The first draw counts as 1, so 32766 rejected draws end in this exception
                    // rather than an endless loop.
                    if(retryCount == short.MaxValue)
                        // pallete is full.
                        throw new InvalidOperationException("Pallette cannot generate any more unique colors. ");
                    _rand.NextBytes(bytes);
                    newColor = PlaceInLegalRange(Color.FromArgb(0xFF, bytes[0], bytes[1], bytes[2]), _rand);
                }
            }
            
            // Predefined colours skip the distance check; the indexer's ContainsKey test keeps Add
            // from throwing on a repeated key.
            _usedColors.Add(key, newColor);
        }
        
        //O(n), euuughhhhh
        private bool CheckDistribution(Color color) {
            foreach(Color usedColor in _usedColors.Values)
                if(AreClose(color, usedColor))
                    return false;
            return true;
        }
        private static bool AreClose(Color usedColor, Color newColor) {
            int dif_R = usedColor.R - newColor.R;
            int dif_G = usedColor.G - newColor.G;
            int dif_B = usedColor.B - newColor.B;

            int min = Math.Min(Math.Min(dif_R, dif_G), dif_B);
            int max = Math.Max(Math.Max(dif_R, dif_G), dif_B);
            // Measures hue distance, not brightness: it takes the spread of the per-channel
            // differences. (100,100,100) against (200,200,200) differs by -100 on each channel, a
            // spread of 0, so they count as close; (255,0,0) against (0,255,0) gives a spread of
            // 510.
            int colorDifference = max - min;

            if(colorDifference < MIN_COLLECTIVE_DIFFERENCE)
                return true;
            return false;
        }

        private static Color PlaceInLegalRange(Color color, Random rand) {
            byte max = Math.Max(Math.Max(color.R, color.G), color.B);
            byte min = Math.Min(Math.Min(color.R, color.G), color.B);
            // For (200,150,180): 255-200 = 55 and 200-136 = 64, so the limit is 55; the minimum, G
            // at 150, is above it and becomes a random value from 0 to 54.
            byte legalMax = (byte)Math.Min(0xFF - max, max - GREY_AVOIDANCE);
            // Only a minimum channel above the limit is lowered, to a random value below it, which
            // widens the gap between the strongest and weakest channels.
            if(min > legalMax) {
                legalMax = (byte)rand.Next(0, legalMax);
                // placing the color into the proper position
                if(min == color.R)
                    color.R = legalMax;
                else if(min == color.G)
                    color.G = legalMax;
                else
                    color.B = legalMax;
            }
            return color;
        }


        public Color this[string key] { 
            get {
                if(!_usedColors.ContainsKey(key))
                    GenerateNewColor(key);
                return _usedColors[key];
            }
        }
    }
}
