using System;
using System.Runtime.InteropServices;
namespace DataWindowInterop
{
    /// <summary>
    /// The number-based item getters. Each asks the engine, sets dw_rc to its return code (1 done,
    /// -1 failed) and returns the value.
    /// </summary>
    public partial class SemanticFunctions
    {
        /// <summary>
        /// Returns the one-based number of the column, or -1 when the data window has none of that
        /// name. The engine matches the name without regard to case.
        /// </summary>
        public unsafe short GetColumnNumber(IntPtr given_DW, string ColumnName)
        {
            fixed (char* _pName = ColumnName)
            {
                return (short)Module1.PBDWW_GetColumnNumber(given_DW.ToPointer(), _pName);
            }
        }

        public unsafe string GetColumnFormat(IntPtr given_DW, short ColumnNumber, ref IntPtr dw_rc)
        {
            char* _pFormat = null;
            dw_rc = (IntPtr)Module1.PBDWW_GetColumnFormat(given_DW.ToPointer(), ColumnNumber, &_pFormat);
            return SemanticFunctions.TakeEngineString(_pFormat);
        }

        public unsafe string GetItemString(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            char* _pValue = null;
            dw_rc = (IntPtr)Module1.PBDWW_GetItemString(given_DW.ToPointer(), Row, ColumnNumber, BufferType, OriginalValue, &_pValue);
            return SemanticFunctions.TakeEngineString(_pValue);
        }

        public unsafe string GetItemFormattedString(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            char* _pValue = null;
            dw_rc = (IntPtr)Module1.PBDWW_GetItemFormattedString(given_DW.ToPointer(), Row, ColumnNumber, BufferType, OriginalValue, &_pValue);
            return SemanticFunctions.TakeEngineString(_pValue);
        }

        public unsafe string GetItemUnformattedStringWeb(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue, object Reserved)
        {
            char* _pValue = null;
            dw_rc = (IntPtr)Module1.PBDWW_GetItemUnformattedString(given_DW.ToPointer(), Row, ColumnNumber, BufferType, OriginalValue, &_pValue);
            return SemanticFunctions.TakeEngineString(_pValue);
        }

        public unsafe decimal GetItemDecimal(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue, string Reserved)
        {
            decimal _dValue = 0m;
            dw_rc = (IntPtr)Module1.PBDWW_GetItemDecimal(given_DW.ToPointer(), Row, ColumnNumber, BufferType, OriginalValue, &_dValue);
            return _dValue;
        }

        public DateTime GetItemDate(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            return this.GetItemDateBuffer(given_DW, Row, ColumnNumber, ref dw_rc, BufferType, OriginalValue, true);
        }

        public DateTime GetItemDateTime(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            return this.GetItemDateBuffer(given_DW, Row, ColumnNumber, ref dw_rc, BufferType, OriginalValue, false);
        }

        public DateTime GetItemTime(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            return this.GetItemDateBuffer(given_DW, Row, ColumnNumber, ref dw_rc, BufferType, OriginalValue, false);
        }

        /// <summary>
        /// The engine fills the native date buffer that DateTimeHelper reads. Nothing is decoded
        /// when it fails, and the value is default(DateTime).
        /// </summary>
        private unsafe DateTime GetItemDateBuffer(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, bool OriginalValue, bool DateOnly)
        {
            byte* _pDate = stackalloc byte[12];
            dw_rc = (IntPtr)Module1.PBDWW_GetItemDate(given_DW.ToPointer(), Row, ColumnNumber, BufferType, OriginalValue, _pDate);
            if (dw_rc.ToInt32() == -1)
            {
                return default(DateTime);
            }
            DateTimeHelper _helper = new DateTimeHelper();
            return DateOnly ? _helper.PB_DateToDateTime(_pDate) : _helper.PB_DateTimeToDateTime(_pDate);
        }

        /// <summary>
        /// Copies a string that the engine allocated and frees it with CpbAppMemFree. A failed call
        /// hands back no string, and null is returned.
        /// </summary>
        private static unsafe string TakeEngineString(char* given_Value)
        {
            if (given_Value == null)
            {
                return null;
            }
            string _sReturn = new string(given_Value);
            Module1.CpbAppMemFree(given_Value);
            return _sReturn;
        }
    }
}
