/*
 * Checks the Services edit-window calls on edit windows made through Module1, with each test
 * making its own windows. The clipboard is one static string shared by all windows, so text copied
 * or cut in one window is pasted in whichever window comes next. As the asserts show, the
 * clipboard and clear commands return the length of the selection they acted on.
 */
using System;
using DataWindowInterop;
using Xunit;

public class ServicesTests
{
    private readonly Services services = new Services();

    private static IntPtr Edit(string given_Text, bool Multiline = true)
    {
        return new IntPtr(Module1.CreateEditWindow(given_Text, Multiline));
    }

    [Fact]
    public void ClipboardCommandsReturnTheSelectionLengthAndChangeTheText()
    {
        IntPtr source = Edit("hello world");
        IntPtr target = Edit("abc");
        this.services.SelectText(source, 0, 5);
        Assert.Equal(5, this.services.CopyText(source));
        Assert.Equal("hello world", this.services.GetText(source));
        this.services.SelectText(target, 1, 2);
        // Pasting "hello" over the one-character selection "b" gives "ahelloc" and returns 1.
        Assert.Equal(1, this.services.PasteText(target));
        Assert.Equal("ahelloc", this.services.GetText(target));

        this.services.SelectText(source, 5, 11);
        Assert.Equal(6, this.services.CutText(source));
        Assert.Equal("hello", this.services.GetText(source));
        // The end 100 is clamped to 5, so the cut " world" replaces all of "hello".
        this.services.SelectText(source, 0, 100);
        this.services.PasteText(source);
        Assert.Equal(" world", this.services.GetText(source));

        this.services.SelectText(source, 0, 1);
        Assert.Equal(1, this.services.ClearText(source));
        Assert.Equal("world", this.services.GetText(source));
    }

    [Fact]
    public void UndoRestoresTheTextBeforeTheLastChange()
    {
        IntPtr edit = Edit("abcdef");
        Assert.False(this.services.CanUndo(edit));
        this.services.SelectText(edit, 2, 4);
        this.services.ClearText(edit);
        Assert.True(this.services.CanUndo(edit));
        this.services.Undo(edit);
        Assert.Equal("abcdef", this.services.GetText(edit));
    }

    [Fact]
    public void SelectionIsClampedOrderedAndReadBack()
    {
        IntPtr edit = Edit("0123456789");
        // The ends are ordered to 3..7, so the length is 4.
        Assert.Equal(4, this.services.SelectText(edit, 7, 3));
        Assert.Equal(3, this.services.GetSelectedStart(edit));
        Assert.Equal(4, this.services.GetSelectedTextLength(edit));
        Assert.Equal(4, this.services.GetPosition(edit));
        // 50 is clamped to the text length 10, leaving 8..10.
        Assert.Equal(2, this.services.SelectText(edit, 8, 50));
    }

    [Fact]
    public void LinesAndScrollingCountFromOne()
    {
        IntPtr edit = Edit("one\r\ntwo\r\nthree\r\nfour");
        Assert.Equal(4, this.services.GetLineCount(edit));
        this.services.SelectText(edit, 6, 6);
        Assert.Equal(2, this.services.GetSelectedLine(edit));
        Assert.Equal(3, this.services.Scroll(edit, 2));
        Assert.Equal(4, this.services.Scroll(edit, 10));
        Assert.Equal(1, this.services.Scroll(edit, -10));
        Assert.Equal(-1, this.services.Scroll(Edit("single", false), 1));
    }

    [Fact]
    public void TextAndItsLengthComeBackWhole()
    {
        IntPtr edit = Edit("line one\r\nline two");
        Assert.Equal("line one\r\nline two", this.services.GetText(edit));
        // 8 characters, 2 for the line break and 8 more.
        Assert.Equal(18, this.services.GetTextLength(edit));
        IntPtr empty = Edit("");
        Assert.Equal("", this.services.GetText(empty));
        Assert.Equal(0, this.services.GetTextLength(empty));
    }

    [Fact]
    public void UnitsConvertBothWaysAcrossAndDown()
    {
        // A character cell of 7 by 16 pixels: 32 units across, 64 down.
        Assert.Equal(46, Services.PixelsToUnits(10, 0));
        // 10 pixels down at 16/64 of a pixel per unit give 40; 100 units across at 7/32 give
        // 21.875, rounded to 22.
        Assert.Equal(40, Services.PixelsToUnits(10, 1));
        Assert.Equal(22, Services.UnitsToPixels(100, 0));
        Assert.Equal(25, Services.UnitsToPixels(100, 1));
    }
}
