/*
 * Holds the details of one compiler diagnostic: file name, line, column, error number, message
 * text and whether it is only a warning. It is a plain mutable record in which every property
 * reads and writes its own backing field with no checks.
 */
namespace Cymevio.Database.Query.Engine
{
    public class CompilerErrorData
    {
        private int _column;
        private string _errorNumber;
        private string _errorText;
        private string _fileName;
        private bool _isWarning;
        private int _line;

        /// <summary>
        /// Sets every value except IsWarning, which stays false until assigned, so a caller
        /// reporting a warning must set it after construction.
        /// </summary>
        public CompilerErrorData(string fileName, int line, int column, string errorNumber, string errorText)
        {
            this.FileName = fileName;
            this.Line = line;
            this.Column = column;
            this.ErrorNumber = errorNumber;
            this.ErrorText = errorText;
        }

        /// <summary>
        /// Line and column are stored as given with no range check, so zero or negative positions
        /// pass through unchanged.
        /// </summary>
        public int Column
        {
            get
            {
                return this._column;
            }
            set
            {
                this._column = value;
            }
        }

        public string ErrorNumber
        {
            get
            {
                return this._errorNumber;
            }
            set
            {
                this._errorNumber = value;
            }
        }

        public string ErrorText
        {
            get
            {
                return this._errorText;
            }
            set
            {
                this._errorText = value;
            }
        }

        public string FileName
        {
            get
            {
                return this._fileName;
            }
            set
            {
                this._fileName = value;
            }
        }

        public bool IsWarning
        {
            get
            {
                return this._isWarning;
            }
            set
            {
                this._isWarning = value;
            }
        }

        public int Line
        {
            get
            {
                return this._line;
            }
            set
            {
                this._line = value;
            }
        }
    }
}
