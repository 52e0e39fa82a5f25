/*
 * Holds a VM pointer given to the constructor (zero when none is given), plus an arguments
 * pointer, a task type and a blocking flag that start as zero and false. It hands each element of
 * an argument array, with its index, to the array overload or the single-value add method. Dispose
 * suppresses finalization, then calls ReleaseNative.
 */
using System;
using System.Runtime.InteropServices;
internal partial class PBVMInvoker
{
    System.IntPtr PB_pbvm;
    System.IntPtr pPB_Arguments;
    int m_dtasktype;
    bool m_bblocking;

    public PBVMInvoker(System.IntPtr pbVmPtr)
    {
        this.PB_pbvm = pbVmPtr;
        this.pPB_Arguments = System.IntPtr.Zero;
        this.m_dtasktype = 0;
        this.m_bblocking = false;
    }
    public PBVMInvoker()
    {
        this.PB_pbvm = System.IntPtr.Zero;
        this.pPB_Arguments = System.IntPtr.Zero;
        this.m_dtasktype = 0;
        this.m_bblocking = false;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    unsafe public bool AddPowerBuilderArgumentsToArray(void* PB_Invoking_Object, object[] arguments)
    {
        int ArgLoop;
        bool bSuccess = true;

        for (ArgLoop = 0; ArgLoop < arguments.Length; ArgLoop++)
        {
            object argument = arguments[ArgLoop];
            // A null element stops the loop and returns false, and the elements before it stay
            // added. An empty array returns true.
            if (argument == null)
            {
                bSuccess = false;
                break;
            }
            else
            {
                // The overload is chosen by the element's runtime type, and the first failure ends
                // the loop.
                if (argument.GetType().IsArray)
                {
                    bSuccess = this.AddPowerBuilderArgumentsToArray(PB_Invoking_Object, ArgLoop, argument);
                }
                else
                {
                    bSuccess = this.AddPowerBuilderArgumentToArray(PB_Invoking_Object, ArgLoop, argument);
                }
                if (!bSuccess)
                    break;
            }
        }
        return bSuccess;
    }

    public void Dispose()
    {
        GC.SuppressFinalize(this);
        this.ReleaseNative();
    }

    private enum InvokeState
    {
        Completed = 2,
        Pending = 1,
        None = 0,
    }
}
