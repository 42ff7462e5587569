/*
 * Describes one output format for the user to choose: a caption, optional video and audio codec
 * names, and a file extension. Nothing can change these values after construction. ToString
 * returns the caption, so list controls show that text for each format.
 */
namespace YoutubeGrabber.Multimedia
{
    #region Format
    public class Format
    {
        #region Fields
        private string caption;
        private string codec;
        private string audioCodec;
        private string extension;
        #endregion

        #region Constructors
        /// <summary>
        /// Either codec argument may be null, as most entries in FormatCollection pass.
        /// </summary>
        public Format(string caption, string codec, string audioCodec, string extension)
        {
            this.caption = caption;
            this.codec = codec;
            this.audioCodec = audioCodec;
            this.extension = extension;
        }
        #endregion

        #region Public Methods
        public override string ToString()
        {
            return this.caption;
        }
        #endregion

        #region Properties
        public string Extension
        {
            get
            {
                // Stored without the dot and prefixed here, so "avi" yields ".avi"; a value that
                // already has a dot would give two dots.
                return "." + this.extension;
            }
        }

        public string Codec
        {
            get
            {
                return this.codec;
            }
        }

        public string AudioCodec
        {
            get
            {
                return this.audioCodec;
            }
        }
        #endregion
    }
    #endregion
}
