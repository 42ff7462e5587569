/*
 * Keeps the fixed list of selectable output formats as one shared instance. The static constructor
 * fills it the first time the type is used. Callers read it through Instance.
 */
using System.Collections.Generic;

namespace YoutubeGrabber.Multimedia
{
    class FormatCollection : List<Format>
    {
        private static readonly FormatCollection instance = null;

        public static FormatCollection Instance
        {
            get
            {
                return FormatCollection.instance;
            }
        }

        /// <summary>
        /// The order of the Add calls sets the list order of the seven entries. A null codec means
        /// none is specified for that format.
        /// </summary>
        private FormatCollection()
        {
            this.Add(new Format("AVI for Windows (DivX + MP3)", "mpeg4", null, "avi"));
            this.Add(new Format("MOV for Mac (MPEG4 + MP3)", null, null, "mov"));
            this.Add(new Format("MP4 for iPod/PSP (MPEG4 + AAC)", null, "libfaac", "mp4"));
            this.Add(new Format("MP4 Windows Mobile", null, null, "mp4"));
            this.Add(new Format("3GP for Mobile (MPEG4 + AAC)", null, null, "3gp"));
            this.Add(new Format("Flash video", "flv", null, "flv"));
            this.Add(new Format("MP3 (audio only)", null, null, "mp3"));
        }

        static FormatCollection()
        {
            // The field initializer sets null first, then this runs before Instance is first read,
            // so Instance returns the filled list.
            FormatCollection.instance = new FormatCollection();
        }
    }
}
