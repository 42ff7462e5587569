/*
 * Signals that Finder found no "v=" parameter in the URL.
 */
using System;

namespace MovieFinder
{
    class MovieIdNotFoundException : Exception
    {
        public MovieIdNotFoundException()
            : base()
        {

        }
    }
}
