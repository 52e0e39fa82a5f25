namespace DataWindowInterop
{
    using System;
    using System.Runtime.InteropServices;

    internal partial class SemanticFunctionsHelper
    {
        /// <summary>
        /// Stays IntPtr.Zero when the parameterless constructor is used.
        /// </summary>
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
            int index = 0;
            bool flag = true;
            // Stops at the first argument that is null or fails to store; earlier arguments stay
            // loaded in pArgs. An empty list loads nothing and returns true.
            while (index < ArgsList.Length)
            {
                object obj2 = ArgsList[index];
                if (obj2 == null)
                {
                    flag = false;
                    break;
                }
                if (obj2.GetType().IsArray)
                {
                    // Array arguments go to the array setter, all others to the single-value
                    // setter, both keyed by list position.
                    flag = this.dwmSetRetrieveArgArray(pArgs, index, obj2);
                }
                else
                {
                    flag = this.dwmSetRetrieveArgValue(pArgs, index, obj2);
                }
                if (!flag)
                {
                    break;
                }
                index++;
            }
            return flag;
        }

        private enum ArgDataType
        {
            /// <summary>
            /// Zero is UnKnownType, so a default ArgDataType reads as unknown.
            /// </summary>
            PrimitiveDataType = 1,
            SqlDataType = 2,
            UnKnownType = 0
        }
    }
}
