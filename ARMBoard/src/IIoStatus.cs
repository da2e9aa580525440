namespace ARMBoard {

    using System;

    // Common definition of lib host/dev status
    internal interface IIoStatus {
        /// <summary>
        /// Status readings shared by the host and device sides.
        /// </summary>
        UInt16 CommStatus { get; }
        UInt16 CommIncidents { get; }
        byte PcLibStatus { get; }
        string ToString();
    }
}
