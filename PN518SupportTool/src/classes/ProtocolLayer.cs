/*
 * Holds one instance of each protocol-layer wrapper, all created in the constructor, and hands out
 * those same instances through its getters. Callers therefore share their state, such as
 * PALSli15693's loop flag, PollResult subscribers and HAL reference, and each wrapper still needs
 * its own init call before use.
 */
using BraviNor;
using BraviNor.Hal;
using BraviNor.Iso15693;

namespace PN518SupportTool.classes
{
    class ProtocolLayer
    {
        private PAL144434 pal144434;
        private PAL14443A pal14443A;
        private PALMifare palMifare;
        private PALFelica palFelica;
        private PAL14443B pal14443B;
        /// <summary>
        /// Returned by getpalsli15693 on every call.
        /// </summary>
        private PALSli15693 palsli15693;
        public ProtocolLayer()
        {
            pal144434 = new PAL144434();
            pal14443A = new PAL14443A();
            palMifare = new PALMifare();
            palFelica = new PALFelica();
            pal14443B = new PAL14443B();
            palsli15693 = new PALSli15693();
        }

        public PAL144434 getPAL144434()
        {
            return pal144434;
        }

        public PALSli15693 getpalsli15693()
        {
            return palsli15693;
        }

        public PAL14443A getPAL14443A()
        {
            return pal14443A;
        }

        public PAL14443B getPAL14443B()
        {
            return pal14443B;
        }

        public PALMifare getPALMifare()
        {
            return palMifare;
        }

        public PALFelica getPALFelica()
        {
            return palFelica;
        }

    }
}
