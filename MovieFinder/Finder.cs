using System;
using System.Text.RegularExpressions;
using MovieFinder.Web;

namespace MovieFinder
{
    /// <summary>
    /// Obtém informações de um filme da youtube
    /// </summary>
    public class Finder
    {
        /// <summary>
        /// Evento que é executado ao final do processo de obtenção dos dados
        /// </summary>
        public event FinderEventHandler MovieFound;

        /// <summary>
        /// Resultado da requisição
        /// </summary>
        private Movie result;

        /// <summary>
        /// Obtém informações de um filme pela página
        /// </summary>
        /// <param name="url">URL da página</param>
        public void FindByUrl(string url)
        {
            string html;
            string id;
            Movie movie;

            try
            {
                // The page is downloaded before the id is checked, so an address without "v="
                // still costs one request.
                html = this.getWatchPage(url);
                id = this.getMovieId(url);

                movie = new Movie();

                movie.ImageUrl = "http://img.youtube.com/vi/" + id + "/default.jpg";
                movie.MovieUrl = "http://youtube.com/get_video" + this.getMovieUri(html);
                movie.Name = this.getMovieName(html);
                movie.Description = this.GetMovieDescription(html);

                // Result is set before the event is raised, so handlers can read it through the
                // Result property.
                this.result = movie;

                if (this.MovieFound != null)
                {
                    // Handlers run on the calling thread, and an exception from one of them leaves
                    // through the catch below.
                    this.MovieFound(this, System.EventArgs.Empty);
                }
            }
            catch (Exception e)
            {
                // Rethrowing with "throw e" resets the stack trace to this method.
                throw e;
            }
        }

        /// <summary>
        /// Obtém informações de um filme pela página
        /// </summary>
        /// <param name="data">URL da página</param>
        public void FindByUrl(object data)
        {
            // Lets the method be passed where a single object argument is expected; a null
            // argument makes ToString throw.
            this.FindByUrl(data.ToString());
        }

        /// <summary>
        /// Resultado da pesquisa
        /// </summary>
        public Movie Result
        {
            get
            {
                return this.result;
            }
        }

        /// <summary>
        /// Obtém a página informada pela URL
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>Página html</returns>
        private string getWatchPage(string url)
        {
            SoftHttpClient client;

            try
            {
                client = new SoftHttpClient();

                return client.GetHtmlResponse(url);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Obtém o id do filme na lista
        /// </summary>
        /// <param name="url">URL</param>
        /// <returns>Id do filme</returns>
        private string getMovieId(string url)
        {
            Regex r;
            Match m;

            // Takes what follows the first "v=" up to the next query part or the end of the string.
            r = new Regex(".*?v=([^&]*)");
            m = r.Match(url);

            // Group count is always at least 2 here, so success alone decides.
            if(m.Success && m.Groups.Count > 0)
            {
                return m.Groups[1].Value;
            }
            else
            {
                throw new MovieIdNotFoundException();
            }
        }

        /// <summary>
        /// Obtém a URI do filme
        /// </summary>
        /// <param name="htmlPage">Página html do filme</param>
        /// <returns>URI</returns>
        private string getMovieUri(string htmlPage)
        {
            Regex r;
            Match m;

            // Captures the text between '/watch_fullscreen and the next single quote, normally
            // starting with the query string.
            r = new Regex(".*?'/watch_fullscreen(.*?)'.*?");
            m = r.Match(htmlPage);

            if (m.Success && m.Groups.Count > 0)
            {
                return m.Groups[1].Value;
            }
            else
            {
                throw new MovieNotFoundException();
            }
        }

        /// <summary>
        /// Obtém o nome do filme
        /// </summary>
        /// <param name="htmlPage">Página html do filme</param>
        /// <returns>Nome do filme</returns>
        private string getMovieName(string htmlPage)
        {
            Regex r;
            Match m;

            // Takes the title parameter from the same quoted fullscreen link, left as it is
            // encoded in the page.
            r = new Regex("'/watch_fullscreen.*?title=(.*?)'");
            m = r.Match(htmlPage);

            if (m.Success && m.Groups.Count > 0)
            {
                return m.Groups[1].Value;
            }
            else
            {
                throw new MovieNotFoundException();
            }
        }

        /// <summary>
        /// Obtém a descrição do filme
        /// </summary>
        /// <param name="htmlPage">Página html do filme</param>
        /// <returns>Descrição do filme</returns>
        private string GetMovieDescription(string htmlPage)
        {
            Regex r;
            Match m;

            // Needs the tag written exactly this way; other attribute order or spacing makes the
            // lookup throw.
            r = new Regex("<meta name=\"description\" content=\"(.*?)\">");
            m = r.Match(htmlPage);

            if (m.Success && m.Groups.Count > 0)
            {
                return m.Groups[1].Value;
            }
            else
            {
                throw new MovieNotFoundException();
            }
        }
    }
}
