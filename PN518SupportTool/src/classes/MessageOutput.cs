/*
 * Holds one named output parameter and its bytes, identified either by a free parameter name with
 * type NONE or by an OutputType whose name becomes the parameter text. Every path that stores
 * bytes turns null into a single zero byte and otherwise copies the array, so the caller's array
 * can change later without affecting this object.
 */
using System;
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
    public class MessageOutput
    {
        /*****************************************id********************************************************/
        private string parameter;
        private byte[] parameter_value;
        private OutputType type;
        /***************************************************************************************************/
        public MessageOutput(string parameter, byte[] value)
        {
            this.parameter = parameter;
            type = OutputType.NONE;

            if (value == null)
                this.parameter_value = new byte[] { 0x00 };

            else
            {
                parameter_value = new byte[value.Length];
                value.CopyTo(parameter_value, 0);
            }
        }
        /*******************************************************************************************/
        public MessageOutput(OutputType type, byte[] value)
        {
            this.type = type;
            // The enum member's name becomes the parameter text, which DisplayMessage.ToString
            // prints.
            parameter = type.ToString();

            if (value == null)
                this.parameter_value = new byte[] { 0x00 };

            else
            {
                parameter_value = new byte[value.Length];
                value.CopyTo(parameter_value, 0);
            }
        }
        /******************************************getter****************************************/
        public string getParameter()
        {
            return parameter;
        }
        /*************************************************************************************/
        public byte[] getParameterValue()
        {
            // Returns the stored array itself, not a copy, so writing into it changes this output
            // without going through setParameterValue's null rule.
            return parameter_value;
        }
        /*************************************setter**********************************/
        public void setParameterValue(byte[] value)
        {
            // Replaces rather than writes into the old array, so arrays handed out earlier by
            // getParameterValue keep their old contents.
            if (value == null)
                this.parameter_value = new byte[] { 0x00 };

            else
            {
                parameter_value = new byte[value.Length];
                value.CopyTo(parameter_value, 0);
            }
        }
        /*************************************************************************/
        public OutputType getTypeOutPut()
        {
            return type;
        }   
    }
}
