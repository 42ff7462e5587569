/*
 * Signals that Finder found no video path, title or description in the page.
 */
using System;

namespace MovieFinder
{
    class MovieNotFoundException : Exception
    {
        public MovieNotFoundException()
            : base()
        {
        }
    }
}
