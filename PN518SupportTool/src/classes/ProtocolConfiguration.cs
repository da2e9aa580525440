/*
 * Pairs a display name with a BraviNor.Hal.CardType, rejecting blank names at construction;
 * equality looks only at the card type.
 */
using System;
using BraviNor.Hal;
using BraviNor;

namespace PN518SupportTool.classes
{
    public class ProtocolConfiguration
    {
        /****************************Attribute******************************/
        private string name;
        private BraviNor.Hal.CardType protocol;
        /******************************Constructor*********************************/
        public ProtocolConfiguration(string name, BraviNor.Hal.CardType type)
        {
            // Empty or all-space names throw OutputPinException; a null name throws
            // NullReferenceException from Replace.
            if (name.Replace(" ", "") == "")
            {
                throw new OutputPinException("Name of the OutputPIn must not be empty");
            }

            this.name = name;
            this.protocol = type;
        }
        /****************************************Getter****getter*******************************/
        public BraviNor.Hal.CardType getProtocol()
        {
            return protocol;
        }
        public string getName()
        {
            return name;
        }

        public override bool Equals(object obj)
        {
            ProtocolConfiguration Proto = (ProtocolConfiguration)obj;
            // Two entries with different names but the same card type count as equal, and the cast
            // throws InvalidCastException for other types.
            if (protocol != Proto.getProtocol())
                return false;
            return true;

        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
