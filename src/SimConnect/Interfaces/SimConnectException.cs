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
        public string ErrorMsg { get { return ""; } }
        /// <summary>
        /// Erstellt eine neue SimConnect-Exception
        /// </summary>
        /// <param name="strError">Fehlermeldung</param>
        /// <param name="inner">Referenz auf die .Net Exception</param>
        public SimConnectException(string strError, System.Exception inner) : base(strError, inner) { }
        /// <summary>
        /// Erstellt eine neue SimConnect-Exception
        /// </summary>
        /// <param name="strError">Fehlermeldung</param>
        public SimConnectException(string strError) : base(strError) { }
    }
}
