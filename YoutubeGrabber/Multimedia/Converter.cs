/*
 * Runs ffmpeg.exe from the application directory to convert a downloaded video, building its
 * arguments from the Format, Resolution and file-path properties. Callers set all four properties
 * before Convert, because Format and Resolution are read without null checks. On success
 * ConvertationEnded fires and the source file is deleted.
 */
using System;
using System.Windows.Forms;
using Registration.Utilities;

namespace YoutubeGrabber.Multimedia
{
    class Converter
    {

        public delegate void ConverEventHandler(object sender, EventArgs e);

        public event ConverEventHandler ConvertationEnded;

        private string inputFile;
        private string outputFile;
        private Format format;
        private Resolution resolution;

        public string InputFile
        {
            get
            {
                return this.inputFile;
            }
            set
            {
                this.inputFile = value;
            }
        }
        public string OutputFile
        {
            get
            {
                return this.outputFile;
            }
            set
            {
                // Slashes become backslashes before the path is quoted into the ffmpeg arguments,
                // e.g. "C:/out/a.avi" becomes "C:\out\a.avi".
                this.outputFile = value.Replace("/", "\\");
            }
        }
        public Format Format
        {
            get
            {
                return this.format;
            }
            set
            {
                this.format = value;
            }
        }
        public Resolution Resolution
        {
            get
            {
                return this.resolution;
            }
            set
            {
                this.resolution = value;
            }
        }



        public void Convert()
        {

            // An .flv target starts no process: the event fires at once and the input file is
            // kept.
            if (this.format.Extension == ".flv")
            {
                if (this.ConvertationEnded != null) this.ConvertationEnded(this, EventArgs.Empty);
                return;
            }


            System.Diagnostics.Process p = new System.Diagnostics.Process();
            p.StartInfo.FileName = FileManager.GetFileInAppDirectory("ffmpeg.exe");
            p.StartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden;

            // A null or empty codec adds no option, so ffmpeg chooses; Codec "mpeg4" gives "
            // -vcodec mpeg4 ".
            string codec = (this.format.Codec == null || this.format.Codec == string.Empty ? string.Empty : " -vcodec " + this.format.Codec + " "); // automatically
            string audio = (this.format.AudioCodec == null || this.format.AudioCodec == string.Empty ? string.Empty : " -acodec " + this.format.AudioCodec + " "); // automatically
            p.StartInfo.Arguments = "-i \"" + this.inputFile + "\" " + codec + audio + this.resolution.CommandText + " \"" + outputFile + "\"";


            p.Start();
            // Waits at most 120000 ms, which is two minutes; a longer encode is killed below and,
            // like one that fails, keeps the source and raises no ConvertationEnded.
            p.WaitForExit(120000);

            // Exit status is read before Close, since it can no longer be read once the process is
            // closed.
            bool converted = p.HasExited && p.ExitCode == 0;
            if (!p.HasExited) { p.Kill(); }
            p.Close();
            if (!converted)
                throw new ApplicationException("The video could not be converted; the download is kept as " + this.inputFile);


            if (this.ConvertationEnded != null)
                this.ConvertationEnded(this, EventArgs.Empty);

            // Deletion comes after the handlers run, so they can still reach the source; a handler
            // that throws leaves the file in place.
            System.IO.File.Delete(this.inputFile);

        }

    }
}
