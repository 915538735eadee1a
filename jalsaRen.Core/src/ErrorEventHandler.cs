/*
 * Delegate for error callbacks carrying a description text and the exception.
 */
using System;

namespace jalsaRen.Core
{
    public delegate void ErrorEventHandler(string description, Exception ex);
}
