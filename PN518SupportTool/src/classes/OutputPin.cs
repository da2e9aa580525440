using System;

namespace PN518SupportTool.classes
{
    /// <summary>
    /// A pin of the chip that can carry test signals: ANALOG pins carry the analog test signals,
    /// DIGITAL pins the digital ones (their code is the high nibble of a routing byte), BOTH pins
    /// either.
    /// </summary>
    public class OutputPin
    {
        /****************************Attribute******************************/
        private string name;
        private OutputPinType type;
        private byte highNibble;
        /******************************Constructor*********************************/
        public OutputPin(string name, OutputPinType type) : this(name, type, 0)
        {
        }

        public OutputPin(string name, OutputPinType type, byte highNibble)
        {
            if (name.Replace(" ", "") == "")
            {
                throw new OutputPinException("Name of the OutputPin must not be empty");
            }
            this.name = name;
            this.type = type;
            this.highNibble = highNibble;
        }
        /****************************************Getter*******************************/
        public string getName()
        {
            return name;
        }

        public OutputPinType getType()
        {
            return type;
        }

        public byte getHighNibble()
        {
            return highNibble;
        }

        /// <summary>
        /// Equal when the names match, or when both pins take digital signals with the same high
        /// nibble (an ANALOG pin has none).
        /// </summary>
        public override bool Equals(object obj)
        {
            OutputPin pin = (OutputPin)obj;
            return pin.getName() == this.name
                || (pin.getType() != OutputPinType.ANALOG && this.type != OutputPinType.ANALOG && pin.getHighNibble() == this.highNibble);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
