namespace MovieFinder
{
    /// <summary>
    /// Informações de um filme da youtube
    /// </summary>
    public class Movie
    {
        /// <summary>
        /// URL da imagem do filme
        /// </summary>
        private string imageUrl;

        /// <summary>
        /// URL do filme
        /// </summary>
        private string movieUrl;

        /// <summary>
        /// Nome da página
        /// </summary>
        private string name;

        /// <summary>
        /// Descrição da página (caso exista)
        /// </summary>
        private string description;
        

        /// <summary>
        /// Nome da página
        /// </summary>
        public string Name
        {
            // Null until Finder fills it from the title in the watch page.
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        /// <summary>
        /// Descrição da página
        /// </summary>
        public string Description
        {
            // Null until filled from the page's description meta tag.
            get
            {
                return this.description;
            }
            set
            {
                this.description = value;
            }
        }

        /// <summary>
        /// URL do filme
        /// </summary>
        public string MovieUrl
        {
            // Null until filled; Finder builds it from the get_video base plus the page's
            // fullscreen query.
            get
            {
                return this.movieUrl;
            }
            set
            {
                this.movieUrl = value;
            }
        }

        /// <summary>
        /// URL da imagem do filme
        /// </summary>
        public string ImageUrl
        {
            // Null until filled; Finder builds it from the video id.
            get
            {
                return this.imageUrl;
            }
            set
            {
                this.imageUrl = value;
            }
        }
    }
}
