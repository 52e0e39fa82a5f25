/*
 * Checks the SemanticFunctions getters, by name and by number, against a data window of string,
 * number, date, datetime and time columns. It has one primary row whose current name differs from
 * its original, and one row in the delete buffer. xUnit builds a new instance for each test, so
 * every test gets its own window and an rc that starts at zero. The last test writes and reads the
 * native date buffer directly through DateTimeHelper.
 */
using System;
using DataWindowInterop;
using Xunit;

public class SemanticFunctionsTests
{
    private readonly SemanticFunctions functions = new SemanticFunctions();
    private readonly IntPtr dw;
    /// <summary>
    /// The extra 1234560 ticks are 0.123456 seconds, a whole number of microseconds, so the value
    /// survives the buffer's microsecond field unchanged.
    /// </summary>
    private static readonly DateTime Seen = new DateTime(2026, 12, 13, 9, 30, 15).AddTicks(1234560);
    private IntPtr rc = IntPtr.Zero;

    public SemanticFunctionsTests()
    {
        int handle = Module1.CreateDataWindow(("Name", (short)DWDataType.TypeString, ""), ("Price", (short)DWDataType.TypeNumber, "0.00"),
            ("Born", (short)DWDataType.TypeDate, "yyyy-MM-dd"), ("Seen", (short)DWDataType.TypeDateTime, ""), ("Opens", (short)DWDataType.TypeTime, ""));
        Module1.InsertRow(handle, 0, "Ada", 12.5m, new DateTime(1815, 12, 10), Seen, new DateTime(1900, 1, 1, 8, 15, 30).AddTicks(5000000));
        // Buffer 1 is the delete buffer, and this becomes row 1 there.
        Module1.InsertRow(handle, 1, "Deleted", 1m, new DateTime(2000, 1, 1), Seen, Seen);
        Module1.SetItem(handle, 0, 1, 1, "Ada L.");
        this.dw = new IntPtr(handle);
    }

    [Fact]
    public void ColumnFormatIsFoundByName()
    {
        // Lower-case "born" finds "Born" because the column name is matched without regard to
        // case.
        Assert.Equal("yyyy-MM-dd", this.functions.GetColumnFormat(this.dw, "born", ref this.rc));
        Assert.Equal(1, this.rc.ToInt32());
    }

    [Fact]
    public void StringItemsByNameReadCurrentOriginalAndOtherBuffers()
    {
        Assert.Equal("Ada L.", this.functions.GetItemString(this.dw, 1, "name", ref this.rc, 0, false));
        Assert.Equal(1, this.rc.ToInt32());
        Assert.Equal("Ada", this.functions.GetItemString(this.dw, 1, "NAME", ref this.rc, 0, true));
        Assert.Equal("Deleted", this.functions.GetItemString(this.dw, 1, "Name", ref this.rc, 1, false));
        // Formatting with the column's "0.00" gives 12.50; the unformatted read below gives the
        // invariant text of 12.5m.
        Assert.Equal("12.50", this.functions.GetItemFormattedString(this.dw, 1, "Price", ref this.rc, 0, false));
        Assert.Equal("1815-12-10", this.functions.GetItemFormattedString(this.dw, 1, "Born", ref this.rc, 0, false));
        Assert.Equal("12.5", this.functions.GetItemUnformattedString(this.dw, 1, "Price", ref this.rc, 0, false));
    }

    [Fact]
    public void DateItemsKeepTheirParts()
    {
        Assert.Equal(new DateTime(1815, 12, 10), this.functions.GetItemDate(this.dw, 1, "Born", ref this.rc, 0, false));
        Assert.Equal(Seen, this.functions.GetItemDateTime(this.dw, 1, "Seen", ref this.rc, 0, false));
        Assert.Equal(new DateTime(1900, 1, 1, 8, 15, 30).AddTicks(5000000), this.functions.GetItemTime(this.dw, 1, "Opens", ref this.rc, 0, false));
        // A date column read as a datetime: its hour byte is 255, and the test expects midnight.
        Assert.Equal(new DateTime(1815, 12, 10), this.functions.GetItemDateTime(this.dw, 1, "Born", ref this.rc, 0, false));
    }

    [Fact]
    public void DecimalItemIsReadByColumnNumber()
    {
        short column = this.functions.GetColumnNumber(this.dw, "price");
        Assert.Equal(12.5m, this.functions.GetItemDecimal(this.dw, 1, column, ref this.rc, 0, false));
        Assert.Equal(1, this.rc.ToInt32());
    }

    [Fact]
    public void HideThenShowChangesTheVisibleStyle()
    {
        const int WS_VISIBLE = 0x10000000;
        this.functions.HideDW(this.dw);
        Assert.Equal(0, Module1.CpbGetWindowLongInt(this.dw.ToInt32(), -16) & WS_VISIBLE);
        this.functions.ShowDW(this.dw);
        Assert.Equal(WS_VISIBLE, Module1.CpbGetWindowLongInt(this.dw.ToInt32(), -16) & WS_VISIBLE);
    }

    [Fact]
    public void FailedCallsSetTheReturnCode()
    {
        Assert.Null(this.functions.GetItemString(this.dw, 1, "missing", ref this.rc, 0, false));
        Assert.Equal(-1, this.rc.ToInt32());
        // Reset so that the next -1 cannot be left over from this call.
        this.rc = IntPtr.Zero;
        // Price is a number column, and the string getter accepts only string columns.
        Assert.Null(this.functions.GetItemString(this.dw, 1, this.functions.GetColumnNumber(this.dw, "Price"), ref this.rc, 0, false));
        Assert.Equal(-1, this.rc.ToInt32());
        this.rc = IntPtr.Zero;
        // The primary buffer holds one row, so row 2 fails and the default value comes back.
        Assert.Equal(default(DateTime), this.functions.GetItemDate(this.dw, 2, "Born", ref this.rc, 0, false));
        Assert.Equal(-1, this.rc.ToInt32());
    }

    [Fact]
    public unsafe void DateTimeHelperWritersAndReadersRoundTrip()
    {
        DateTimeHelper helper = new DateTimeHelper();
        byte* buffer = stackalloc byte[12];
        DateTime date = new DateTime(2024, 1, 15);
        helper.DateTimeToPB_Date(ref date, buffer);
        Assert.Equal(date, helper.PB_DateToDateTime(buffer));
        DateTime stamp = Seen;
        helper.DateTimeToPB_DateTime(ref stamp, buffer);
        Assert.Equal(Seen, helper.PB_DateTimeToDateTime(buffer));
        // Ten ticks are one microsecond, the finest step the buffer keeps; the time writer drops
        // the date, which reads back as 1900-01-01.
        DateTime time = new DateTime(2024, 3, 4, 23, 59, 58).AddTicks(10);
        helper.DateTimeToPB_Time(ref time, buffer);
        Assert.Equal(new DateTime(1900, 1, 1, 23, 59, 58).AddTicks(10), helper.PB_DateTimeToDateTime(buffer));
    }
}
