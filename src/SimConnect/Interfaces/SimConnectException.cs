using System;

namespace IXROREN.neXt.SimConnect.Interfaces
{
    /// <summary>
    /// Exceptionklasse für die Exceptions des SimConnects
    /// </summary>
    public sealed class SimConnectException : Exception
    {
        /// <summary>
        /// Kept separate from Message. ErrorMsg is intended for the error text reported by the
        /// SimConnect class.
        /// </summary>
        private string errormsg;

        /// <summary>
        /// Gibt die Errormessage zurück die von der SimConnect-Klasse ermittelt wurde wenn eine SimConnect Exception ausgelöst wurde.
        /// </summary>
        public string ErrorMsg { get { return errormsg; } }
        /// <summary>
        /// Erstellt eine neue SimConnect-Exception
        /// </summary>
        /// <param name="strError">Fehlermeldung</param>
        /// <param name="inner">Referenz auf die .Net Exception</param>
        public SimConnectException(string strError, System.Exception inner) : base(strError, inner) { errormsg = strError; }
        /// <summary>
        /// Erstellt eine neue SimConnect-Exception
        /// </summary>
        /// <param name="strError">Fehlermeldung</param>
        public SimConnectException(string strError) : base(strError) { errormsg = strError; }
        /// <summary>
        /// Erstellt eine neue SimConnect-Exception mit dem Ergebnis des fehlgeschlagenen Aufrufs
        /// </summary>
        /// <param name="strError">Fehlermeldung</param>
        /// <param name="hResult">Ergebnis (HRESULT) des Aufrufs</param>
        public SimConnectException(string strError, int hResult) : base(strError) { errormsg = strError; HResult = hResult; }
    }
}
