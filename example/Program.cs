/*
 * Runs the Services edit-window calls and the SemanticFunctions data window getters against
 * windows made through Module1, and prints each result. The edit part selects, copies, pastes,
 * reads, scrolls and then undoes the paste. The data window part builds two primary rows, changes
 * one current value and reads items back by name. One rc variable is passed by ref to every
 * getter, so it holds the return code of the last call.
 */
using System;
using DataWindowInterop;

// The host's part: an edit window and a data window in the stand-in for the native side.
IntPtr edit = new IntPtr(Module1.CreateEditWindow("first line\r\nsecond line\r\nthird line", true));
Services services = new Services();
Console.WriteLine($"SelectText(0, 5): {services.SelectText(edit, 0, 5)}");
Console.WriteLine($"CopyText: {services.CopyText(edit)}");
// An empty selection at 12, the start of the second line, so the paste inserts the copied "first"
// there without replacing any text.
services.SelectText(edit, 12, 12);
Console.WriteLine($"PasteText: {services.PasteText(edit)}");
Console.WriteLine($"GetText: {services.GetText(edit).Replace("\r\n", " | ")}");
Console.WriteLine($"GetTextLength: {services.GetTextLength(edit)}, GetPosition: {services.GetPosition(edit)}");
Console.WriteLine($"GetLineCount: {services.GetLineCount(edit)}, GetSelectedLine: {services.GetSelectedLine(edit)}");
Console.WriteLine($"Scroll(2): {services.Scroll(edit, 2)}");
Console.WriteLine($"CanUndo: {services.CanUndo(edit)}");
// Undo swaps back the text that was saved before the paste.
services.Undo(edit);
Console.WriteLine($"after Undo: {services.GetText(edit).Replace("\r\n", " | ")}");
unsafe
{
    services.FreeMemory(new IntPtr(Module1.CpbAppMemAlloc(64)));
}
Console.WriteLine($"FreeMemory: released 64 bytes from CpbAppMemAlloc");
Console.WriteLine($"PixelsToUnits(100, 0): {Services.PixelsToUnits(100, 0)}, UnitsToPixels(100, 1): {Services.UnitsToPixels(100, 1)}");

int handle = Module1.CreateDataWindow(("name", (short)DWDataType.TypeString, ""), ("price", (short)DWDataType.TypeDecimal, "0.00"),
    ("born", (short)DWDataType.TypeDate, "yyyy-MM-dd"), ("seen", (short)DWDataType.TypeDateTime, ""));
Module1.InsertRow(handle, 0, "Ada", 12.5m, new DateTime(1815, 12, 10), new DateTime(2026, 12, 13, 9, 30, 15).AddTicks(2500000));
Module1.InsertRow(handle, 0, "Alan", 7m, new DateTime(1912, 6, 23), new DateTime(2026, 1, 2, 18, 0, 0));
// Changes only the current name of row 2; its original stays "Alan", so the loop prints "Alan T.
// (was Alan)".
Module1.SetItem(handle, 0, 2, 1, "Alan T.");
IntPtr dw = new IntPtr(handle);
IntPtr rc = IntPtr.Zero;
SemanticFunctions functions = new SemanticFunctions();
for (int row = 1; row <= 2; row++)
{
    Console.WriteLine($"row {row}: name {functions.GetItemString(dw, row, "name", ref rc, 0, false)} (was {functions.GetItemString(dw, row, "name", ref rc, 0, true)}), " +
        $"price {functions.GetItemFormattedString(dw, row, "price", ref rc, 0, false)}, born {functions.GetItemDate(dw, row, "born", ref rc, 0, false):yyyy-MM-dd}, " +
        $"seen {functions.GetItemDateTime(dw, row, "seen", ref rc, 0, false):yyyy-MM-dd HH:mm:ss.ffffff}");
}
Console.WriteLine($"GetItemDecimal(1, price): {functions.GetItemDecimal(dw, 1, functions.GetColumnNumber(dw, "price"), ref rc, 0, false)}");
Console.WriteLine($"GetColumnFormat(born): {functions.GetColumnFormat(dw, "born", ref rc)}");
// No column is named "missing", so the call fails and rc becomes -1.
functions.GetItemString(dw, 1, "missing", ref rc, 0, false);
Console.WriteLine($"GetItemString(1, missing): dw_rc {rc}");
functions.HideDW(dw);
Console.WriteLine($"visible after HideDW: {(Module1.CpbGetWindowLongInt(handle, -16) & 0x10000000) != 0}");
