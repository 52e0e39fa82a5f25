/*
 * Copies a managed argument list into a native DWRETRIEVEARGS block one slot at a time, sending
 * each element to an array setter or a scalar setter by its runtime type. Both constructors start
 * with no defined argument types, a zero count and the init flag cleared; only the first also
 * keeps the native pointer it is given.
 */
namespace DataWindowInterop
{
    using System;
    using System.Runtime.InteropServices;

    internal partial class SemanticFunctionsHelper
    {
        private IntPtr m_pDW;
        private bool m_bInitDefinedArgTypes;
        private IntPtr m_pDefinedArgTypes;
        private int m_nDefinedArgCount;

        public SemanticFunctionsHelper(IntPtr pDW)
        {
            this.m_pDW = pDW;
            this.m_pDefinedArgTypes = IntPtr.Zero;
            this.m_nDefinedArgCount = 0;
            this.m_bInitDefinedArgTypes = false;
        }

        public SemanticFunctionsHelper()
        {
            this.m_pDW = IntPtr.Zero;
            this.m_pDefinedArgTypes = IntPtr.Zero;
            this.m_nDefinedArgCount = 0;
            this.m_bInitDefinedArgTypes = false;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool dwmFillInRetrieveArgs(DWRETRIEVEARGS* pArgs, object[] ArgsList)
        {
            // Stops at the first null or failed element, so for {5, null} slot 0 is set and false
            // is returned. An empty list returns true without touching pArgs.
            int index = 0;
            bool bSuccess = true;
            while (index < ArgsList.Length)
            {
                object argument = ArgsList[index];
                if (argument == null)
                {
                    bSuccess = false;
                    break;
                }
                // Both setters get the list index, so native slot numbers match list positions.
                if (argument.GetType().IsArray)
                {
                    bSuccess = this.dwmSetRetrieveArgArray(pArgs, index, argument);
                }
                else
                {
                    bSuccess = this.dwmSetRetrieveArgValue(pArgs, index, argument);
                }
                if (!bSuccess)
                {
                    break;
                }
                index++;
            }
            return bSuccess;
        }

        private enum ArgDataType
        {
            PrimitiveDataType = 1,
            SqlDataType = 2,
            /// <summary>
            /// Zero is the enum's default value.
            /// </summary>
            UnKnownType = 0
        }
    }
}
