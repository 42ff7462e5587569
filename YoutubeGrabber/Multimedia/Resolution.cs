/*
 * Defines the size and frame-rate presets offered for video conversion. Each Resolution pairs a
 * label for display, returned by ToString, with an argument fragment for the converter's command
 * line. ResolutionCollection builds two fixed lists in its static constructor, one general and one
 * for 3GP, and exposes them as shared instances. Its private constructor means no other lists of
 * this type can be created.
 */
using System.Collections.Generic;

namespace YoutubeGrabber.Multimedia
{
    public class Resolution
    {
        private string displayText;
        private string commandText;

        public Resolution(string displayText, string commandText)
        {
            this.displayText = displayText;
            this.commandText = commandText;
        }

        public string CommandText
        {
            get { return commandText; }
        }

        /// <summary>
        /// Returning the label lets a list or combo box display the entry directly.
        /// </summary>
        public override string ToString()
        {
            return displayText;
        }
    }

    public class ResolutionCollection : List<Resolution>
    {
        private static readonly ResolutionCollection instance;
        private static readonly ResolutionCollection instance3gp;

        public static ResolutionCollection Instance
        {
            get { return instance; }
        }

        public static ResolutionCollection Instance3gp
        {
            get { return instance3gp; }
        }

        /// <summary>
        /// Runs once, before either property is first read, so both lists are fully populated
        /// before any caller can see them.
        /// </summary>
        static ResolutionCollection()
        {
            instance = new ResolutionCollection(false);
            instance3gp = new ResolutionCollection(true);
        }

        private ResolutionCollection(bool threeGp)
        {
            // The first entry's empty CommandText contributes no arguments. The others combine a
            // rate and a size as their labels describe, e.g. " -r 15 -s 220x176 " for 220x176 at
            // 15 fps.
            if (!threeGp)
            {
                this.Add(new Resolution("Default settings", ""));
                // Each fragment is padded with spaces on both sides, so it can be concatenated
                // into a command without adding separators.
                this.Add(new Resolution("Default resolution, Good quality (15 fps)", " -r 15 "));
                this.Add(new Resolution("Default resolution, High quality (25 fps)", " -r 25 "));
                this.Add(new Resolution("220x176 px, Good quality (15 fps)", " -r 15 -s 220x176 "));
                this.Add(new Resolution("220x176 px, High quality (25 fps)", " -r 25 -s 220x176 "));
                this.Add(new Resolution("320x240 px, Good quality (15 fps)", " -r 15 -s 320x240 "));
                this.Add(new Resolution("320x240 px, High quality (25 fps)", " -r 25 -s 320x240 "));
                this.Add(new Resolution("640x480 px, Good quality (15 fps)", " -r 15 -s 640x480 "));
                this.Add(new Resolution("640x480 px, High quality (25 fps)", " -r 25 -s 640x480 "));
            }
            else
            {
                // The 3GP presets set only the frame size, and each adds the same -ar 8000 -ab
                // 12.2k options.
                this.Add(new Resolution("128x96 px", " -s 128x96 -ar 8000 -ab 12.2k "));
                this.Add(new Resolution("176x144 px", " -s 176x144 -ar 8000 -ab 12.2k "));
                this.Add(new Resolution("352x288 px", " -s 352x288 -ar 8000 -ab 12.2k "));
            }
        }
    }
}
