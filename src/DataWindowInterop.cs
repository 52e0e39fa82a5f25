using System;
using System.Security.Principal;
using System.Timers;
using System.Runtime.InteropServices;
using System.Threading;
namespace DataWindowInterop
{
	/// <summary>
	/// Summary description for ConnectArgs.
	/// </summary>
    public class ConnectArgs
    {
        /// <summary>
        /// Plain data holder with public fields and no constructor, so until a caller sets them the
        /// strings are null, Autocommit is false and the three int fields are 0. Nothing here
        /// checks or normalises the values.
        /// </summary>
        public string DBMS;
        public string Database;
        public string LogId;
        public string LogPass;
        public string ServerName;
        public string UserId;
        public string DBPass;
        public string Lock;
        public string DBParm;
        public bool Autocommit;
        public int DBCode;
        public int SQLCode;
        public int SQLNRows;
        public string SQLErrText;
        public string SQLReturnData;
    }
	/// <summary>
	/// This is transaction interface class
	/// </summary>
        public class TransactionFunctions
	{
	}
	/// <summary>
	/// Summary description for Services.
	/// </summary>
    public class Services
    {
        /// <summary>
        /// Shared by all Services instances. The static constructor sets it to null; no instance
        /// method shown here reads or writes it.
        /// </summary>
        private static unsafe void* s_pNativeState;
        private static bool s_bInitialized;

        /// <summary>
        /// Turns the IntPtr into a raw pointer and releases it through Module1.CpbAppMemFree.
        /// GetText frees its own buffer with the same call after allocating it with CpbAppMemAlloc.
        /// </summary>
        public unsafe void FreeMemory(System.IntPtr given_Memory)
        {
            void* _pthis_Memory = ((void*)given_Memory);
            Module1.CpbAppMemFree(_pthis_Memory);
            return;
        }
        /// <summary>
        /// A Type of 0 selects conversion mode 1. Any other Type, including negative values,
        /// selects mode 2. UnitsToPixels follows the same split but uses modes 3 and 4.
        /// </summary>
        public static int PixelsToUnits(int Value, int Type)
        {
            if (Type == 0)
                return Module1.PBDWW_ConvertUnits(Value, 1);
            else
                return Module1.PBDWW_ConvertUnits(Value, 2);
        }
        public static int UnitsToPixels(int Value, int Type)
        {
            if (Type == 0)
                return Module1.PBDWW_ConvertUnits(Value, 3);
            else
                return Module1.PBDWW_ConvertUnits(Value, 4);
        }

        /// <summary>
        /// The bool is marshalled as a single byte for unmanaged callers. Any nonzero reply to
        /// EM_CANUNDO counts as true.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool CanUndo(System.IntPtr given_hWnd)
        {
            const uint EM_CANUNDO = 0x00C6;
            // In a 64-bit process, IntPtr.ToInt32 throws OverflowException when the handle value
            // does not fit in 32 bits. Every Services method that converts the handle this way has
            // the same limit.
            int _w_hWnd = given_hWnd.ToInt32();
            int _wReturn = Module1.CpbSendMessage(_w_hWnd, EM_CANUNDO, 0x00000000, 0);
            if (_wReturn == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// The code reads the selection before sending WM_CLEAR because the clear collapses it. The
        /// return value is therefore the length of the text that was removed. EM_GETSEL packs the
        /// start into the low 16 bits and the end into the high 16 bits. For example, selection
        /// 3..10 gives 0x000A0003, and 10 - 3 = 7.
        /// </summary>
        public unsafe int ClearText(System.IntPtr given_hWnd)
        {
            const uint EM_GETSEL = 0x00B0;
            const uint EM_SETMODIFY = 0x00B9;
            const uint WM_CLEAR = 0x0303;
            int _w_hWnd = given_hWnd.ToInt32();
            // The pointer obtained here is used only to invalidate the control after the edit, so
            // that the control repaints.
            void* _pEditWindow = Module1.CpbGetWindowHandle(_w_hWnd);
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, WM_CLEAR, 0x00000000, 0);
            // This sets the control's modified flag. Cut, copy and paste do the same, so a plain
            // copy also marks the control as modified.
            Module1.CpbSendMessage(_w_hWnd, EM_SETMODIFY, 0x00000001, 0);
            Module1.CpbInvalidateRect(_pEditWindow, 0, 1);
            return (ushort)(_selection >> 16) - (ushort)_selection;
        }

        /// <summary>
        /// Follows the same sequence as ClearText but sends WM_COPY. The result is the length of
        /// the selection that was copied, or 0 when nothing is selected.
        /// </summary>
        public unsafe int CopyText(System.IntPtr given_hWnd)
        {
            const uint EM_GETSEL = 0x00B0;
            const uint EM_SETMODIFY = 0x00B9;
            const uint WM_COPY = 0x0301;
            int _w_hWnd = given_hWnd.ToInt32();
            void* _pEditWindow = Module1.CpbGetWindowHandle(_w_hWnd);
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, WM_COPY, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, EM_SETMODIFY, 0x00000001, 0);
            Module1.CpbInvalidateRect(_pEditWindow, 0, 1);
            return (ushort)(_selection >> 16) - (ushort)_selection;
        }

        /// <summary>
        /// Runs once, before the first use of Services, and puts both static fields into their
        /// starting state.
        /// </summary>
        static unsafe Services()
        {
            Services.s_pNativeState = null;
            Services.s_bInitialized = false;
        }

        /// <summary>
        /// Follows the same sequence as ClearText but sends WM_CUT. It returns the length of the
        /// selection as it was before the cut.
        /// </summary>
        public unsafe int CutText(System.IntPtr given_hWnd)
        {
            const uint EM_GETSEL = 0x00B0;
            const uint EM_SETMODIFY = 0x00B9;
            const uint WM_CUT = 0x0300;
            int _w_hWnd = given_hWnd.ToInt32();
            void* _pEditWindow = Module1.CpbGetWindowHandle(_w_hWnd);
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, WM_CUT, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, EM_SETMODIFY, 0x00000001, 0);
            Module1.CpbInvalidateRect(_pEditWindow, 0, 1);
            return (ushort)(_selection >> 16) - (ushort)_selection;
        }

        /// <summary>
        /// The result is the length of the selection that the paste replaced, not the length of the
        /// pasted text. With an empty selection it returns 0 whatever was pasted.
        /// </summary>
        public unsafe int PasteText(System.IntPtr given_hWnd)
        {
            const uint EM_GETSEL = 0x00B0;
            const uint EM_SETMODIFY = 0x00B9;
            const uint WM_PASTE = 0x0302;
            int _w_hWnd = given_hWnd.ToInt32();
            void* _pEditWindow = Module1.CpbGetWindowHandle(_w_hWnd);
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, WM_PASTE, 0x00000000, 0);
            Module1.CpbSendMessage(_w_hWnd, EM_SETMODIFY, 0x00000001, 0);
            Module1.CpbInvalidateRect(_pEditWindow, 0, 1);
            return (ushort)(_selection >> 16) - (ushort)_selection;
        }

        /// <summary>
        /// Returns the end of the selection minus its start. Positions above 65535 do not fit in
        /// the 16-bit halves unpacked here.
        /// </summary>
        public unsafe int GetSelectedTextLength(System.IntPtr given_hWnd)
        {
            const uint EM_GETSEL = 0x00B0;
            int _w_hWnd = given_hWnd.ToInt32();
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            return (ushort)(_selection >> 16) - (ushort)_selection;
        }

        /// <summary>
        /// Returns the zero-based selection start from the low word of EM_GETSEL. GetPosition
        /// returns the same value plus one.
        /// </summary>
        public unsafe int GetSelectedStart(System.IntPtr given_hWnd)
        {
            int _w_hWnd = given_hWnd.ToInt32();
            const uint EM_GETSEL = 0x00B0;
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            return (ushort)_selection;
        }

        /// <summary>
        /// Passes the control's reply through unchanged.
        /// </summary>
        public unsafe int GetLineCount(System.IntPtr given_hWnd)
        {
            const uint EM_GETLINECOUNT = 0x00BA;
            int _w_hWnd = given_hWnd.ToInt32();
            return Module1.CpbSendMessage(_w_hWnd, EM_GETLINECOUNT, 0x00000000, 0);
        }

        /// <summary>
        /// A wParam of uint.MaxValue is the all-ones value, which asks for the line holding the
        /// caret or the start of the selection. Adding 1 turns the zero-based reply into a
        /// one-based line number.
        /// </summary>
        public unsafe int GetSelectedLine(System.IntPtr given_hWnd)
        {
            const uint EM_LINEFROMCHAR = 0x00C9;
            int _w_hWnd = given_hWnd.ToInt32();
            return Module1.CpbSendMessage(_w_hWnd, EM_LINEFROMCHAR, uint.MaxValue, 0) + 1;
        }

        /// <summary>
        /// One-based form of GetSelectedStart: with the caret before the first character, EM_GETSEL
        /// gives 0 and this returns 1.
        /// </summary>
        public unsafe int GetPosition(System.IntPtr given_hWnd)
        {
            int _w_hWnd = given_hWnd.ToInt32();
            const uint EM_GETSEL = 0x00B0;
            int _selection = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            return (ushort)_selection + 1;
        }

        /// <summary>
        ///  This method scrolls the contents of an Edit control vertically.
        /// </summary>
        public unsafe int Scroll(System.IntPtr given_hWnd, int Lines)
        {
            // The style bits are read through GWL_STYLE so that only multiline controls are
            // scrolled. A single-line control returns -1 and receives no messages.
            const uint ES_MULTILINE = 0x0004;
            int retNum = -1;
            int _w_hWnd = given_hWnd.ToInt32();
            const int GWL_STYLE = (-16);
            const uint EM_LINESCROLL = 0x00B6;
            const uint EM_GETFIRSTVISIBLELINE = 0x00CE;
            if ((Module1.CpbGetWindowLongInt(_w_hWnd, GWL_STYLE) & ES_MULTILINE) != 0)
            {
                // Lines goes in lParam as a vertical line count; a negative count scrolls upward.
                // The first visible line is read afterwards and made one-based.
                Module1.CpbSendMessage(_w_hWnd, EM_LINESCROLL, 0x00000000, Lines);
                retNum = Module1.CpbSendMessage(_w_hWnd, EM_GETFIRSTVISIBLELINE, 0x00000000, 0) + 1;
            }
            return retNum;
        }

        /// <summary>
        /// Sets the selection, then reads it back and returns the length that the control actually
        /// applied. That can differ from End - Begin when the control clamps the range. For
        /// example, Begin 2 and End 5 on a long enough text gives 3.
        /// </summary>
        public unsafe int SelectText(System.IntPtr given_hWnd, int Begin, int End)
        {
            const uint EM_GETSEL = 0x00B0;
            const uint EM_SETSEL = 0x00B1;

            int _w_hWnd = given_hWnd.ToInt32();
            // Begin is cast to uint, so a negative value reaches the control as its unsigned bit
            // pattern.
            Module1.CpbSendMessage(_w_hWnd, EM_SETSEL, (uint)Begin, End);
            int _wReturn = Module1.CpbSendMessage(_w_hWnd, EM_GETSEL, 0x00000000, 0);
            int _ShortEnd = (ushort)(_wReturn >> 16);
            int _ShortStart = (ushort)_wReturn;
            return (_ShortEnd - _ShortStart);
        }

        /// <summary>
        /// The extra character makes room for the terminator that WM_GETTEXT writes. For example, a
        /// 5-character text gives 6 chars and a 12-byte UTF-16 buffer.
        /// </summary>
        public unsafe string GetText(System.IntPtr given_Hwnd)
        {
            const uint WM_GETTEXTLENGTH = 0x000E;
            const uint WM_GETTEXT = 0x000D;
            int _wReturn = Module1.CpbSendMessage(given_Hwnd.ToInt32(), WM_GETTEXTLENGTH, 0x00000000, 0) + 1;
            uint _text_chars = (uint)_wReturn;
            bool _chars_in_range = _text_chars <= int.MaxValue;
            // Any chars value up to int.MaxValue can be doubled without exceeding uint. Larger
            // values are replaced by uint.MaxValue instead of wrapping around.
            uint _text_bytes = _chars_in_range ? (_text_chars << 1) : uint.MaxValue;
            char* _wString = (char*)Module1.CpbAppMemAlloc(_text_bytes);
            Module1.CpbSendMessage(given_Hwnd.ToInt32(), WM_GETTEXT, _text_chars, _wString);
            // The managed string copies characters up to the first null, so the buffer can be
            // released straight afterwards.
            string _sReturn = new string(_wString);
            Module1.CpbAppMemFree(_wString);
            return _sReturn;
        }

        /// <summary>
        /// This count excludes the terminator, which is why GetText asks for one more character.
        /// </summary>
        public unsafe int GetTextLength(System.IntPtr given_Hwnd)
        {
            const uint WM_GETTEXTLENGTH = 0x000E;
            return Module1.CpbSendMessage(given_Hwnd.ToInt32(), WM_GETTEXTLENGTH, 0x00000000, 0);
        }

        /// <summary>
        /// EM_UNDO is sent only when EM_CANUNDO reports nonzero. The method gives no result either
        /// way.
        /// </summary>
        public unsafe void Undo(System.IntPtr given_hWnd)
        {
            const uint EM_CANUNDO = 0x00C6;
            const uint EM_UNDO = 0x00C7;
            int _w_hWnd = given_hWnd.ToInt32();
            int _canUndo = Module1.CpbSendMessage(_w_hWnd, EM_CANUNDO, 0x00000000, 0);
            if (_canUndo != 0)
            {
                Module1.CpbSendMessage(_w_hWnd, EM_UNDO, 0x00000000, 0);
            }
        }
    }
}
namespace DataWindowInterop
{
    public partial class SemanticFunctions
    {
        public unsafe int GenerateResultSet(IntPtr given_DW, short BufferType, uint* hResultSet)
        {
            return -1;
        }

        /// <summary>
        /// The name-based overloads all follow one pattern: they resolve the name through
        /// GetColumnNumber, then forward to the overload that takes a column number. dw_rc is
        /// passed by ref, so the result code set by the callee reaches the caller.
        /// </summary>
        public string GetColumnFormat(IntPtr given_DW, string ColumnName, ref IntPtr dw_rc)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetColumnFormat(given_DW, _ColumnNumber, ref dw_rc);
        }

        public DateTime GetItemDate(IntPtr given_DW, int RowNumber, string ColumnName, ref IntPtr dw_rc, short Buffer, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetItemDate(given_DW, RowNumber, _ColumnNumber, ref dw_rc, Buffer, OriginalValue);
        }

        public DateTime GetItemDateTime(IntPtr given_DW, int RowNumber, string ColumnName, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetItemDateTime(given_DW, RowNumber, _ColumnNumber, ref dw_rc, BufferType, OriginalValue);
        }

        /// <summary>
        /// Forwards to the overload with one more parameter, passing null for it.
        /// </summary>
        public decimal GetItemDecimal(IntPtr given_DW, int RowNumber, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            return GetItemDecimal(given_DW, RowNumber, ColumnNumber, ref dw_rc, BufferType, OriginalValue, null);
        }

        public string GetItemFormattedString(IntPtr given_DW, int Row, string ColumnName, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetItemFormattedString(given_DW, Row, _ColumnNumber, ref dw_rc, BufferType, OriginalValue);
        }

        public string GetItemString(IntPtr given_DW, int RowNumber, string ColumnName, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetItemString(given_DW, RowNumber, _ColumnNumber, ref dw_rc, BufferType, OriginalValue);
        }

        public DateTime GetItemTime(IntPtr given_DW, int Row, string ColumnName, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetItemTime(given_DW, Row, _ColumnNumber, ref dw_rc, BufferType, OriginalValue);
        }

        /// <summary>
        /// Unlike the other name-based overloads, this forwards to GetItemUnformattedStringWeb with
        /// a trailing null rather than to a same-named overload.
        /// </summary>
        public string GetItemUnformattedString(IntPtr given_DW, int Row, string ColumnName, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            short _ColumnNumber;
            _ColumnNumber = this.GetColumnNumber(given_DW, ColumnName);
            return this.GetItemUnformattedStringWeb(given_DW, Row, _ColumnNumber, ref dw_rc, BufferType, OriginalValue, null);
        }

        /// <summary>
        /// Skips the name lookup and forwards the column number directly, with a trailing null.
        /// </summary>
        public string GetItemUnformattedString(IntPtr given_DW, int Row, short ColumnNumber, ref IntPtr dw_rc, short BufferType, [MarshalAs(UnmanagedType.U1)] bool OriginalValue)
        {
            return GetItemUnformattedStringWeb(given_DW, Row, ColumnNumber, ref dw_rc, BufferType, OriginalValue, null);
        }

        /// <summary>
        /// SW_HIDE is 0. The handle is converted with ToPointer rather than ToInt32, so it is not
        /// narrowed to 32 bits.
        /// </summary>
        public unsafe void HideDW(System.IntPtr given_DWHandle)
        {
            const int SW_HIDE = 0;
            void* _DWHandlePointer = given_DWHandle.ToPointer();
            Module1.CpbShowWindow(_DWHandlePointer, SW_HIDE);
        }

        /// <summary>
        /// SW_SHOW is 5. Like HideDW, this passes the full pointer without narrowing it.
        /// </summary>
        public unsafe void ShowDW(System.IntPtr given_DW)
        {
            const int SW_SHOW = 5;
            void* _DWPointer = given_DW.ToPointer();
            Module1.CpbShowWindow(_DWPointer, SW_SHOW);
        }

        /// <summary>
        /// The field is public, static and not readonly, so any code can replace the value for the
        /// whole process.
        /// </summary>
        public static string s_dwArgStringFlag = "@^__dwargstringflag__^@";
    }
}
namespace DataWindowInterop
{
/// <summary>
/// Converts between DateTime and a raw buffer with this layout: offset 0 is an int32 microsecond
/// count, offset 4 is an int16 year minus 1900, offset 6 is a zero-based month byte, and offsets 7
/// to 10 hold the day, hour, minute and second bytes. Every method touches at most those 11 bytes.
/// </summary>
public class DateTimeHelper
{
    public DateTimeHelper()
    {
        this.iYearPart = 0;
        iMonthPart = 0;
        iDayPart = 0;
        this.iHourPart = 0;
        iMinutePart = 0;
        iSecondPart = 0;
        this.iMicroSecPart = 0;
    }
    /// <summary>
    /// The part fields record the pieces of the last value that this instance decoded. Only the two
    /// PB_...ToDateTime methods and the constructor write them, and nothing outside those methods
    /// reads them.
    /// </summary>
    private int iYearPart;
    private int iMonthPart;
    private int iDayPart;
    private int iHourPart;
    private int iMinutePart;
    private int iSecondPart;
    private int iMicroSecPart;
    /// <summary>
    /// Truncating to whole seconds and dividing the remaining ticks by 10 turns 100-ns ticks into
    /// microseconds in the range 0..999999. For example, a fraction of 1234567 ticks gives 123456,
    /// and the last digit is dropped.
    /// </summary>
    public static int GetMicroSecond(System.DateTime dt)
    {
        System.DateTime WholeSeconds = new System.DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        return (int)((dt.Ticks - WholeSeconds.Ticks) / 10L);
    }
    /// <summary>
    /// Drops the existing fraction and then adds the new one. A value above 999999 carries into the
    /// next second: 1500000 adds 1.5 s. The rebuilt DateTime has Kind Unspecified.
    /// </summary>
    public static System.DateTime SetMicroSecond(System.DateTime dt, int newMicroSecond)
    {
        System.DateTime WholeSeconds = new System.DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, dt.Second);
        return WholeSeconds.AddTicks(newMicroSecond * 10);
    }
    /// <summary>
    /// Reads only offsets 4 to 7. A stored year of 100 becomes 2000 and month 0 becomes January.
    /// The DateTime constructor throws ArgumentOutOfRangeException for impossible parts, such as a
    /// day byte of 0.
    /// </summary>
    public unsafe System.DateTime PB_DateToDateTime(void* PB_DateBuffer)
    {
        this.iYearPart = 1900 + *(short*)((byte*)PB_DateBuffer + 4);
        iMonthPart = 1 + *((byte*)PB_DateBuffer + 6);
        iDayPart = *((byte*)PB_DateBuffer + 7);
        System.DateTime FinalTime = new System.DateTime(this.iYearPart, iMonthPart, iDayPart);
        return FinalTime;
    }
    public unsafe System.DateTime PB_DateTimeToDateTime(void* PB_DateBuffer)
    {
        System.DateTime retTime = default(System.DateTime);
        this.iYearPart = 1900 + *((short*)((byte*)PB_DateBuffer + 4));
        iMonthPart = 1 + *((byte*)PB_DateBuffer + 6);
        iDayPart = *((byte*)PB_DateBuffer + 7);
        this.iHourPart = *((byte*)PB_DateBuffer + 8);
        iMinutePart = *((byte*)PB_DateBuffer + 9);
        iSecondPart = *((byte*)PB_DateBuffer + 10);
        // All fields, including the microseconds, are read before the checks below. The hour field
        // therefore holds 255 when the date-only branch is taken.
        this.iMicroSecPart = *(int*)PB_DateBuffer;
        {
            // An hour byte of 255 yields a date at midnight, and the time and microsecond fields
            // are ignored.
            if (*((byte*)PB_DateBuffer + 8) == 255)
            {
                System.DateTime FinalDate = new System.DateTime(this.iYearPart, iMonthPart, iDayPart);
                retTime = FinalDate;
            }
            else
            {
                // The year value -32767 is the one DateTimeToPB_Time writes. For it, the date is
                // replaced by 1900-01-01 while the time and microseconds are kept.
                if (*(short*)((byte*)PB_DateBuffer + 4) == -32767)
                {
                    this.iYearPart = 1900;
                    iMonthPart = 1;
                    iDayPart = 1;
                    System.DateTime FinalTime = new System.DateTime(this.iYearPart, iMonthPart, 1, this.iHourPart, iMinutePart, iSecondPart);
                    retTime = FinalTime;
                    retTime = SetMicroSecond(retTime, this.iMicroSecPart);
                }
                else
                {
                    System.DateTime FinalTime = new System.DateTime(this.iYearPart, iMonthPart, iDayPart, this.iHourPart, iMinutePart, iSecondPart);
                    retTime = FinalTime;
                    retTime = SetMicroSecond(retTime, this.iMicroSecPart);
                }
            }
        }
        return retTime;
    }
    /// <summary>
    /// Writes only the year, month and day bytes. The time bytes and the microsecond field keep
    /// whatever the buffer already held. The month is stored zero-based.
    /// </summary>
    public unsafe void DateTimeToPB_Date(ref System.DateTime given_DateTime, void* PB_DateBuffer)
    {
        *(short*)((byte*)PB_DateBuffer + 4) = (short)(given_DateTime.Year - 1900);
        *(sbyte*)((byte*)PB_DateBuffer + 6) = (sbyte)(given_DateTime.Month - 1);
        *(sbyte*)((byte*)PB_DateBuffer + 7) = (sbyte)given_DateTime.Day;
    }
    /// <summary>
    /// Writes all 11 bytes. Decoding the result with PB_DateTimeToDateTime returns the same value
    /// except for ticks below one microsecond. Hour is at most 23, so the 255 date-only marker is
    /// never produced here.
    /// </summary>
    public unsafe void DateTimeToPB_DateTime(ref System.DateTime given_DateTime, void* PB_DateBuffer)
    {
        *(short*)((byte*)PB_DateBuffer + 4) = (short)(given_DateTime.Year - 1900);
        *(sbyte*)((byte*)PB_DateBuffer + 6) = (sbyte)(given_DateTime.Month - 1);
        *(sbyte*)((byte*)PB_DateBuffer + 7) = (sbyte)given_DateTime.Day;
        *(sbyte*)((byte*)PB_DateBuffer + 8) = (sbyte)given_DateTime.Hour;
        *(sbyte*)((byte*)PB_DateBuffer + 9) = (sbyte)given_DateTime.Minute;
        *(sbyte*)((byte*)PB_DateBuffer + 10) = (sbyte)given_DateTime.Second;
        *(int*)PB_DateBuffer = GetMicroSecond(given_DateTime);
    }
    /// <summary>
    /// Writes the time and microseconds, then stamps the year with -32767 so that
    /// PB_DateTimeToDateTime substitutes its fixed date. The month and day bytes are left
    /// untouched.
    /// </summary>
    public unsafe void DateTimeToPB_Time(ref System.DateTime given_DateTime, void* PB_DateBuffer)
    {
        *(sbyte*)((byte*)PB_DateBuffer + 8) = (sbyte)given_DateTime.Hour;
        *(sbyte*)((byte*)PB_DateBuffer + 9) = (sbyte)given_DateTime.Minute;
        *(sbyte*)((byte*)PB_DateBuffer + 10) = (sbyte)given_DateTime.Second;

        *(int*)PB_DateBuffer = GetMicroSecond(given_DateTime);
        *(short*)((byte*)PB_DateBuffer + 4) = (short)-32767;
    }
}
}
namespace DataWindowInterop
{
    /// <summary>
    /// The constructor is protected, so only derived classes can create an instance. It starts with
    /// no base pointer, no delegate and no wrapper.
    /// </summary>
    public class WebGraphRenderCallBack
    {
        private IntPtr m_pBaseDW;
        private Delegate theDelegate;
        private GraphRender_Wrapper pGraphWrapper;

        protected WebGraphRenderCallBack()
        {
            m_pBaseDW = System.IntPtr.Zero;
            theDelegate = null;
            pGraphWrapper = null;
        }

        /// <summary>
        /// Sequential layout plus a FunctionPtr-marshalled field means that marshalling the wrapper
        /// hands native code a function pointer for the delegate. The delegate must stay referenced
        /// for as long as native code may call that pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class GraphRender_Wrapper
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public Delegate_WebGraphRenderCallBack _theDelegate;
        }

        /// <summary>
        /// The char* parameters arrive as raw UTF-16 pointers rather than managed strings, so the
        /// receiving code must read them itself.
        /// </summary>
        private unsafe delegate int Delegate_WebGraphRenderCallBack(int graphBitmapHandle, char* graphObjectName, int rowNumber, char* url, int urlLength);
    }
}
namespace DataWindowInterop
{
    public class WebGraphRenderCallBackArgs
    {
        /// <summary>
        /// A plain holder with no constructor. Until it is assigned, the handle is IntPtr.Zero and
        /// the strings are null.
        /// </summary>
        public IntPtr GraphBitmapHandle;
        public string GraphObjectName;
        public int RowNumber;
        public string Url;
    }
}
namespace DataWindowInterop
{
    public class WebUserFunctionCallBack
    {
        private IntPtr m_pBaseDW;
        private Delegate theDelegate;
        private IntPtr pCatchCallBack;
        private UserFunction_Wrapper pUserFunctionWrapper;

        /// <summary>
        /// m_pBaseDW is not assigned here; as a field it starts at IntPtr.Zero.
        /// </summary>
        protected WebUserFunctionCallBack()
        {
            theDelegate = null;
            pCatchCallBack = System.IntPtr.Zero;
            pUserFunctionWrapper = null;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class UserFunction_Wrapper
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public Delegate_WebUserFunctionCallBack _theDelegate;
        }

        /// <summary>
        /// invoke is marshalled as one byte. The remaining pointer parameters are passed through
        /// unmarshalled.
        /// </summary>
        private unsafe delegate int Delegate_WebUserFunctionCallBack(char* functionName, short argCount, ushort* argTypes, void** argValues, void* returnValue, [MarshalAs(UnmanagedType.U1)] bool invoke);
    }
}
namespace DataWindowInterop
{
    public class WebFileResolveCallBack
    {
        private Delegate theDelegate;
        private IntPtr pCatchCallBack;
        private WebCallBack_Wrapper pWebWrapper;

        protected WebFileResolveCallBack()
        {
            theDelegate = null;
            pCatchCallBack = System.IntPtr.Zero;
            pWebWrapper = null;
        }

        /// <summary>
        /// A nested class with no access modifier is private by default, matching the other
        /// wrappers.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        class WebCallBack_Wrapper
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public Delegate_WebFileResolveCallBack _theDelegate;
        }

        private unsafe delegate int Delegate_WebFileResolveCallBack(char* fileName, char* newFileName, int newFileNameLength, [MarshalAs(UnmanagedType.U1)] bool resolveUrl, [MarshalAs(UnmanagedType.U1)] bool readOnly);
    }
}
namespace DataWindowInterop
{
    /// <summary>
    /// A plain data holder. The two bools default to false, and the strings to null, until they are
    /// set.
    /// </summary>
    public class WebFileResolveCallBackArgs
    {
        public string FileName;
        public string NewFileName;
        public bool ResolveUrl;
        public bool ReadOnly;
    }
}
namespace DataWindowInterop
{
    public class QueryDialogCallBackArgs
    {
        public IntPtr pDW;
        public string CurrentSql;
        public string NewSql;
    }
}
namespace DataWindowInterop
{
    public class AddScriptCallBackArgs
    {
        public IntPtr pDW;
        public Int16 argtype;
        public string lpszScript;
    }
}
namespace DataWindowInterop
{
    /// <summary>
    /// With no declared constructor this class gets a public parameterless one, unlike the other
    /// callback classes. All three fields keep their default null and zero values.
    /// </summary>
    public class AddScriptCallBack
    {
        private Delegate theDelegate;
        private IntPtr pCatchCallBack;
        private AddScript_Wrapper pNotifyWrapper;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class AddScript_Wrapper
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public unsafe Delegate_AddScriptCallBack _theDelegate;
        }

        private unsafe delegate int Delegate_AddScriptCallBack(void* pDW, short argType, char* lpszScript);
    }
}
namespace DataWindowInterop
{
    /// <summary>
    /// arglist is null until assigned. Nothing here checks that its length matches any count.
    /// </summary>
    public class WebUserFunctionCallBackArgs
    {
        public string lpszFunctionName;
        public object[] arglist;
        public bool bInvoke;
    }
}
namespace DataWindowInterop
{
    public class QueryDialogCallBack
    {
        private Delegate theDelegate;
        private IntPtr pCatchCallBack;
        private QueryDialog_Wrapper pWebWrapper;

        /// <summary>
        /// Like the other callback constructors, this one is protected and explicitly clears every
        /// field to null or zero.
        /// </summary>
        protected QueryDialogCallBack()
        {
            theDelegate = null;
            pCatchCallBack = System.IntPtr.Zero;
            pWebWrapper = null;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class QueryDialog_Wrapper
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public Delegate_QueryDialogCallBack _theDelegate;
        }

        /// <summary>
        /// The char** parameter adds a level of indirection, so the callee can store a pointer
        /// through it.
        /// </summary>
        private unsafe delegate int Delegate_QueryDialogCallBack(void* pDW, char* currentSql, char** newSql);
    }
}
namespace DataWindowInterop
{
    /// <summary>
    /// All four fields are private and start at IntPtr.Zero or 0.
    /// </summary>
    public class Win32_Events
    {
        private IntPtr m_dw_parent_id;
        private IntPtr m_dw_win32_id;
        private IntPtr pWin32_hWndList;
        private int iAddedMessages;
    }
}
namespace DataWindowInterop
{
    /// <summary>
    /// Every field is public, so any code can replace the handler, the delegate or the wrapper
    /// directly.
    /// </summary>
    public class DW_Events
    {
        public IntPtr m_pDW;
        public IntPtr m_DW_hWnd;
        public Delegate NotifyHandler;
        public dCatchNotify pCatchNotify;
        public Notify_Wrapper pNotifyWrapper;

        [StructLayout(LayoutKind.Sequential)]
        public class Notify_Wrapper
        {
            [MarshalAs(UnmanagedType.FunctionPtr)]
            public dCatchNotify _theDelegate;
        }

        /// <summary>
        /// Notify receives the window handle as an IntPtr. dCatchNotify below receives it as an
        /// int, and that int form is the one held in the wrapper's function-pointer field.
        /// </summary>
        unsafe public delegate int Notify(IntPtr given_HWND, uint Message, uint wParam, int lParam, void* VM_Object);
        unsafe public delegate int dCatchNotify(int given_HWND, uint Message, uint wParam, int lParam, void* VM_Object);
    }
}
namespace DataWindowInterop
{
    /// <summary>
    /// Backed by short. The values run from 1 to 13 plus 15, with no 14 and no 0, so
    /// default(DWDataType) is not any named member.
    /// </summary>
    public enum DWDataType : short
    {
        TypeUnknown = 15,
        TypeULong = 13,
        TypeLong = 12,
        TypeReal = 11,
        TypeDecimal = 10,
        TypeBool = 9,
        TypeLString = 8,
        TypeBlob = 7,
        TypeTimeStamp = 6,
        TypeTime = 5,
        TypeDate = 4,
        TypeDateTime = 3,
        TypeNumber = 2,
        TypeString = 1
    }
}
