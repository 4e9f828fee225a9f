/*
 * Exception subclass with no added members, built from a message or a message plus cause.
 */
using System;

namespace Ixlevan.CMF.Locale.Exceptions
{
    public class CMFLocaleException : Exception
    {
        public CMFLocaleException(string message) : base(message)
        {            
        }

        /// <summary>
        /// Passing inner to the base keeps the causing exception available through InnerException.
        /// </summary>
        public CMFLocaleException(string message, Exception inner) : base(message, inner)
        {            
        }
    }
}
