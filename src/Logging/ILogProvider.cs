/*
 * Provider contract that opens disposable keyed or nested logging contexts and resolves GetLogger
 * results by name.
 */
using System;

namespace Logging
{
    interface ILogProvider
    {
        #region Declarations

        #region Methods

        IDisposable OpenMappedContext(string key, string value);

        IDisposable OpenNestedContext(string message);

        NMAKMHJECOAPEECGGKICMJNIMCHHBEFPDGAE GetLogger(string name);

        #endregion

        #endregion
    }
}
