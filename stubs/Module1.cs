// Stand-in for the native side of DataWindowInterop (window messages, memory, the engine's unit
// conversion and the PBDWW_ data window calls), which cannot be had here. Windows are stand-in
// objects in a table keyed by small non-zero handles; the host's part (CreateEditWindow,
// CreateDataWindow, InsertRow, SetItem) is called only by the example and the tests.
// The stand-in's screen has one fixed character cell of 7 by 16 pixels, so an engine unit is
// 7/32 of a pixel across and 16/64 of a pixel down.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;

public static class Module1
{
    private const int CellWidth = 7;
    private const int CellHeight = 16;
    private const int GWL_STYLE = -16;
    private const int ES_MULTILINE = 0x0004;
    private const int WS_VISIBLE = 0x10000000;
    private const int SW_HIDE = 0;

    private static readonly ConcurrentDictionary<int, Window> s_Windows = new ConcurrentDictionary<int, Window>();
    private static int s_LastHandle;
    private static string s_Clipboard;

    private class Window
    {
        public int Style = WS_VISIBLE;
    }

    private sealed class EditWindow : Window
    {
        public string Text;
        public int Start;
        public int End;
        public bool Modified;
        public string UndoText;
        public int UndoStart;
        public int UndoEnd;
        public int FirstLine;
    }

    private sealed class DataWindow : Window
    {
        public (string Name, short Type, string Format)[] Columns;
        // Primary, delete and filter buffers; a row holds the current values in [0, c] and the
        // original values in [1, c].
        public List<object[,]>[] Buffers = { new List<object[,]>(), new List<object[,]>(), new List<object[,]>() };
    }

    private static int Register(Window given_Window)
    {
        int _handle = Interlocked.Increment(ref Module1.s_LastHandle);
        Module1.s_Windows[_handle] = given_Window;
        return _handle;
    }

    private static T Find<T>(int given_hWnd) where T : Window
    {
        Window _window;
        Module1.s_Windows.TryGetValue(given_hWnd, out _window);
        return _window as T;
    }

    /// <summary>
    /// Host's part: creates an edit window holding the text, with lines ending in "\r\n".
    /// </summary>
    public static int CreateEditWindow(string given_Text, bool Multiline)
    {
        EditWindow _edit = new EditWindow();
        _edit.Text = given_Text;
        _edit.Style |= Multiline ? ES_MULTILINE : 0;
        return Module1.Register(_edit);
    }

    /// <summary>
    /// Host's part: creates a data window from its columns; Type holds a DWDataType code.
    /// </summary>
    public static int CreateDataWindow(params (string Name, short Type, string Format)[] Columns)
    {
        DataWindow _dw = new DataWindow();
        _dw.Columns = Columns;
        return Module1.Register(_dw);
    }

    /// <summary>
    /// Host's part: appends a row to a buffer (0 primary, 1 delete, 2 filter), with the values as
    /// both current and original, and returns its one-based number.
    /// </summary>
    public static int InsertRow(int given_DW, short Buffer, params object[] Values)
    {
        List<object[,]> _rows = Module1.Find<DataWindow>(given_DW).Buffers[Buffer];
        object[,] _row = new object[2, Values.Length];
        for (int i = 0; i < Values.Length; i++)
        {
            _row[0, i] = Values[i];
            _row[1, i] = Values[i];
        }
        _rows.Add(_row);
        return _rows.Count;
    }

    /// <summary>
    /// Host's part: sets the current value of an item; its original value stays.
    /// </summary>
    public static void SetItem(int given_DW, short Buffer, int Row, short Column, object Value)
    {
        Module1.Find<DataWindow>(given_DW).Buffers[Buffer][Row - 1][0, Column - 1] = Value;
    }

    public static unsafe void* CpbGetWindowHandle(int given_hWnd)
    {
        return Module1.s_Windows.ContainsKey(given_hWnd) ? (void*)given_hWnd : null;
    }

    public static int CpbGetWindowLongInt(int given_hWnd, int Index)
    {
        Window _window = Module1.Find<Window>(given_hWnd);
        return (_window != null && Index == GWL_STYLE) ? _window.Style : 0;
    }

    public static unsafe void CpbShowWindow(void* given_hWnd, int Command)
    {
        Window _window = Module1.Find<Window>((int)given_hWnd);
        if (_window != null)
        {
            _window.Style = Command == SW_HIDE ? _window.Style & ~WS_VISIBLE : _window.Style | WS_VISIBLE;
        }
    }

    public static unsafe int CpbInvalidateRect(void* given_hWnd, int Rect, int Erase)
    {
        return Module1.Find<Window>((int)given_hWnd) != null ? 1 : 0;
    }

    public static unsafe void* CpbAppMemAlloc(uint Size)
    {
        return NativeMemory.Alloc(Size);
    }

    public static unsafe void CpbAppMemFree(void* given_Memory)
    {
        NativeMemory.Free(given_Memory);
    }

    public static unsafe int CpbSendMessage(int given_hWnd, uint Message, uint wParam, int lParam)
    {
        return Module1.CpbSendMessage(given_hWnd, Message, wParam, lParam, null);
    }

    public static unsafe int CpbSendMessage(int given_hWnd, uint Message, uint wParam, char* lParam)
    {
        return Module1.CpbSendMessage(given_hWnd, Message, wParam, 0, lParam);
    }

    /// <summary>
    /// Answers the messages of an edit control; positions count from zero and lines from zero.
    /// </summary>
    private static unsafe int CpbSendMessage(int given_hWnd, uint Message, uint wParam, int lParam, char* Buffer)
    {
        EditWindow _edit = Module1.Find<EditWindow>(given_hWnd);
        if (_edit == null)
        {
            return 0;
        }
        int _length = _edit.Text.Length;
        switch (Message)
        {
            case 0x000D: // WM_GETTEXT
                int _count = Math.Min(_length, (int)wParam - 1);
                if (_count < 0)
                {
                    return 0;
                }
                _edit.Text.AsSpan(0, _count).CopyTo(new Span<char>(Buffer, _count));
                Buffer[_count] = '\0';
                return _count;
            case 0x000E: // WM_GETTEXTLENGTH
                return _length;
            case 0x00B0: // EM_GETSEL
                return _edit.Start | (_edit.End << 16);
            case 0x00B1: // EM_SETSEL
                int _begin = Math.Clamp((int)wParam, 0, _length);
                int _end = Math.Clamp(lParam, 0, _length);
                _edit.Start = Math.Min(_begin, _end);
                _edit.End = Math.Max(_begin, _end);
                return 0;
            case 0x00B6: // EM_LINESCROLL
                _edit.FirstLine = Math.Clamp(_edit.FirstLine + lParam, 0, Module1.LineOf(_edit.Text, _length));
                return 1;
            case 0x00B9: // EM_SETMODIFY
                _edit.Modified = wParam != 0;
                return 0;
            case 0x00BA: // EM_GETLINECOUNT
                return Module1.LineOf(_edit.Text, _length) + 1;
            case 0x00C6: // EM_CANUNDO
                return _edit.UndoText != null ? 1 : 0;
            case 0x00C7: // EM_UNDO; the undone change can itself be undone
                if (_edit.UndoText == null)
                {
                    return 0;
                }
                (_edit.Text, _edit.UndoText) = (_edit.UndoText, _edit.Text);
                (_edit.Start, _edit.UndoStart) = (_edit.UndoStart, _edit.Start);
                (_edit.End, _edit.UndoEnd) = (_edit.UndoEnd, _edit.End);
                return 1;
            case 0x00C9: // EM_LINEFROMCHAR
                return Module1.LineOf(_edit.Text, wParam == uint.MaxValue ? _edit.Start : (int)wParam);
            case 0x00CE: // EM_GETFIRSTVISIBLELINE
                return _edit.FirstLine;
            case 0x0300: // WM_CUT
            case 0x0301: // WM_COPY
                if (_edit.End > _edit.Start)
                {
                    Module1.s_Clipboard = _edit.Text.Substring(_edit.Start, _edit.End - _edit.Start);
                }
                if (Message == 0x0300)
                {
                    Module1.Replace(_edit, "");
                }
                return 0;
            case 0x0302: // WM_PASTE
                if (Module1.s_Clipboard != null)
                {
                    Module1.Replace(_edit, Module1.s_Clipboard);
                }
                return 0;
            case 0x0303: // WM_CLEAR
                Module1.Replace(_edit, "");
                return 0;
        }
        return 0;
    }

    private static int LineOf(string given_Text, int Position)
    {
        return given_Text.AsSpan(0, Math.Clamp(Position, 0, given_Text.Length)).Count('\n');
    }

    /// <summary>
    /// Replaces the selection, keeping the text before the change as the one level of undo.
    /// </summary>
    private static void Replace(EditWindow given_Edit, string Insert)
    {
        if (given_Edit.End == given_Edit.Start && Insert.Length == 0)
        {
            return;
        }
        given_Edit.UndoText = given_Edit.Text;
        given_Edit.UndoStart = given_Edit.Start;
        given_Edit.UndoEnd = given_Edit.End;
        given_Edit.Text = given_Edit.Text.Substring(0, given_Edit.Start) + Insert + given_Edit.Text.Substring(given_Edit.End);
        given_Edit.Start += Insert.Length;
        given_Edit.End = given_Edit.Start;
    }

    /// <summary>
    /// Codes: 1 pixels to units across, 2 pixels to units down, 3 units to pixels across, 4 units
    /// to pixels down.
    /// </summary>
    public static int PBDWW_ConvertUnits(int Value, int Code)
    {
        double _pixelsPerUnit = (Code == 1 || Code == 3) ? CellWidth / 32.0 : CellHeight / 64.0;
        double _result = Code <= 2 ? Value / _pixelsPerUnit : Value * _pixelsPerUnit;
        return (int)Math.Round(_result, MidpointRounding.AwayFromZero);
    }

    public static unsafe int PBDWW_GetColumnNumber(void* given_DW, char* ColumnName)
    {
        DataWindow _dw = Module1.Find<DataWindow>((int)given_DW);
        string _name = new string(ColumnName);
        int _index = _dw == null ? -1 : Array.FindIndex(_dw.Columns, c => string.Equals(c.Name, _name, StringComparison.OrdinalIgnoreCase));
        return _index < 0 ? -1 : _index + 1;
    }

    /// <summary>
    /// Strings handed back are allocated with CpbAppMemAlloc; the caller frees them.
    /// </summary>
    public static unsafe int PBDWW_GetColumnFormat(void* given_DW, short Column, char** Format)
    {
        DataWindow _dw = Module1.Find<DataWindow>((int)given_DW);
        if (_dw == null || Column < 1 || Column > _dw.Columns.Length)
        {
            return -1;
        }
        *Format = Module1.AllocString(_dw.Columns[Column - 1].Format);
        return 1;
    }

    public static unsafe int PBDWW_GetItemString(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, char** Value)
    {
        return Module1.GetItemText(given_DW, Row, Column, Buffer, OriginalValue, 1, false, Value);
    }

    public static unsafe int PBDWW_GetItemFormattedString(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, char** Value)
    {
        return Module1.GetItemText(given_DW, Row, Column, Buffer, OriginalValue, 0, true, Value);
    }

    public static unsafe int PBDWW_GetItemUnformattedString(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, char** Value)
    {
        return Module1.GetItemText(given_DW, Row, Column, Buffer, OriginalValue, 0, false, Value);
    }

    /// <summary>
    /// Reads number (2) and decimal (10) columns.
    /// </summary>
    public static unsafe int PBDWW_GetItemDecimal(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, decimal* Value)
    {
        object _item;
        (string Name, short Type, string Format) _column;
        if (!Module1.FindItem(given_DW, Row, Column, Buffer, OriginalValue, out _item, out _column) || (_column.Type != 2 && _column.Type != 10))
        {
            return -1;
        }
        *Value = Convert.ToDecimal(_item, CultureInfo.InvariantCulture);
        return 1;
    }

    /// <summary>
    /// Reads datetime (3), date (4) and time (5) columns into the native date buffer:
    /// microseconds at offset 0, year minus 1900 at 4 (-32767 for a time), month minus 1 at 6,
    /// then day, hour (255 for a date), minute and second.
    /// </summary>
    public static unsafe int PBDWW_GetItemDate(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, void* DateBuffer)
    {
        object _item;
        (string Name, short Type, string Format) _column;
        if (!Module1.FindItem(given_DW, Row, Column, Buffer, OriginalValue, out _item, out _column) || _column.Type < 3 || _column.Type > 5)
        {
            return -1;
        }
        DateTime _value = (DateTime)_item;
        byte* _pDate = (byte*)DateBuffer;
        *(int*)_pDate = (int)(_value.Ticks % TimeSpan.TicksPerSecond / 10);
        *(short*)(_pDate + 4) = _column.Type == 5 ? (short)-32767 : (short)(_value.Year - 1900);
        _pDate[6] = (byte)(_value.Month - 1);
        _pDate[7] = (byte)_value.Day;
        _pDate[8] = _column.Type == 4 ? (byte)255 : (byte)_value.Hour;
        _pDate[9] = (byte)_value.Minute;
        _pDate[10] = (byte)_value.Second;
        return 1;
    }

    /// <summary>
    /// Hands back an item as text: of a column of RequiredType only, unless it is 0; formatted
    /// with the column's format, or as the invariant-culture text of the value.
    /// </summary>
    private static unsafe int GetItemText(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, short RequiredType, bool Formatted, char** Value)
    {
        object _item;
        (string Name, short Type, string Format) _column;
        if (!Module1.FindItem(given_DW, Row, Column, Buffer, OriginalValue, out _item, out _column) || (RequiredType != 0 && _column.Type != RequiredType))
        {
            return -1;
        }
        string _format = Formatted ? _column.Format : null;
        IFormattable _formattable = _item as IFormattable;
        *Value = Module1.AllocString(_formattable != null ? _formattable.ToString(string.IsNullOrEmpty(_format) ? null : _format, CultureInfo.InvariantCulture) : Convert.ToString(_item, CultureInfo.InvariantCulture));
        return 1;
    }

    private static unsafe bool FindItem(void* given_DW, int Row, short Column, short Buffer, bool OriginalValue, out object Item, out (string Name, short Type, string Format) ColumnDefinition)
    {
        Item = null;
        ColumnDefinition = default;
        DataWindow _dw = Module1.Find<DataWindow>((int)given_DW);
        if (_dw == null || Buffer < 0 || Buffer > 2 || Column < 1 || Column > _dw.Columns.Length || Row < 1 || Row > _dw.Buffers[Buffer].Count)
        {
            return false;
        }
        Item = _dw.Buffers[Buffer][Row - 1][OriginalValue ? 1 : 0, Column - 1];
        ColumnDefinition = _dw.Columns[Column - 1];
        return true;
    }

    private static unsafe char* AllocString(string given_Value)
    {
        char* _pString = (char*)Module1.CpbAppMemAlloc((uint)(given_Value.Length + 1) * 2);
        given_Value.AsSpan().CopyTo(new Span<char>(_pString, given_Value.Length));
        _pString[given_Value.Length] = '\0';
        return _pString;
    }
}
