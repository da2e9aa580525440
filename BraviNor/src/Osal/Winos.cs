using System;
using System.Runtime.InteropServices;

namespace BraviNor.Osal
{
    public class Winos : BraviNor.Osal.Generic
    {

        /* * \name DataParams
        * OSAL component DataParam structure.
        */
        
        /// <summary>
        /// Represents the data parameters of the OSAL component.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DataParams_t
        {
          public UInt16 wId;      //!< Layer ID for this OSAL component, NEVER MODIFY!
        };
        public DataParams_t DataParams
        {
            get
            {
                return m_DataParamsInt[0];
            }
            set
            {
                m_DataParamsInt[0] = value;
            }
        }
        /// <summary>
        /// This is a one-element array so the struct can be pinned; the base m_pDataParams reads
        /// its address.
        /// </summary>
        DataParams_t[] m_DataParamsInt;

        [DllImport("ObsariaRdLib.dll")]
        static extern private ushort phOsal_Winos_Init(ref DataParams_t pDataParams);

        public Winos()
        {
            m_DataParamsInt = new DataParams_t[1];
            m_pDataParamsInt = GCHandle.Alloc(m_DataParamsInt, GCHandleType.Pinned);
        }

        /// <summary>
        /// Frees the pin only if it was allocated.
        /// </summary>
        ~Winos()
        {
            if (m_pDataParamsInt.IsAllocated)
                m_pDataParamsInt.Free();
        }

        /// <summary>
        /// This function initializing OSAL WIN OS component
        /// </summary>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        public Status_t Init()
        {
            return (Status_t)phOsal_Winos_Init(ref m_DataParamsInt[0]);
        }

        /// <summary>
        /// This function initializing OSAL WIN OS component
        /// </summary>
        /// <returns>Status info specifies, if the initialization has been completed successfully or the occurred error.</returns>
        /// <errreturn>#PH_ERR_SUCCESS</errreturn>
        public Status_t Init(int wDataParamSize)
        {
            // wDataParamSize is not used here, so this call does the same thing as Init().
            return (Status_t)phOsal_Winos_Init(ref m_DataParamsInt[0]);
        }    
   }
}
