/*
 * Holds a snapshot of the communication status, the incident count and the PC-library status. All
 * three are set once in the constructor and are exposed only through getters.
 */
using PCSC;

namespace ARMBoard
{
	public class IoStatus : IIoStatus
	{		
        private ushort comm_status;
        private ushort comm_incidents;
        private byte pclib_status;

		public IoStatus(ushort commStatus,
                        ushort commIncidents,
                        byte pclibStatus)
		{
		    comm_status = commStatus;
            comm_incidents = commIncidents;
		    pclib_status = pclibStatus;
		}

        public ushort CommStatus
        {
            get
            {
                return comm_status;
            }
        }

        public ushort CommIncidents
        {
            get
            {
                return comm_incidents;
            }
        }

        public byte PcLibStatus
        {
            get
            {
                return pclib_status;
            }
        }

		/// <summary>
		/// The status values print as fixed-width hex, 4 and 2 digits, and the incident count
		/// prints in decimal. For example, status 0x12 prints "0012" and 3 incidents print "3". The
		/// PC-Lib line comes before the dropouts line.
		/// </summary>
		public override string ToString()
        {
		    System.Text.StringBuilder sb = new System.Text.StringBuilder();

            sb.Append("Device Status  = ");
            sb.AppendFormat("{0:X4}\n", comm_status);

            sb.Append("PC-Lib status  = ");
            sb.AppendFormat("{0:X2}\n", pclib_status);

            sb.Append("Comm. Dropouts = ");
            sb.AppendFormat("{0} \n", comm_incidents);

            return sb.ToString();
        }
	}
}
