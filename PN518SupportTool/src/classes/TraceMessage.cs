/*
 * Log entry for one library call: a key plus named input parameters and typed output parameters,
 * kept in lists that the constructor copies from its arguments. ToString renders the outputs and
 * then the inputs as bracketed groups of name:value pairs. The lookup overrides find a parameter
 * by output type or by input name.
 */
using System;
using System.Collections.Generic;

namespace PN518SupportTool.classes
{
    public class TraceMessage : Message
    {

       
        private KeyMessage key;

        private List<MessageOutput> output;
        private List<MessageInput> input;

       

        public TraceMessage(KeyMessage key) : this(key, null, null)
        {
        }

        /// <summary>
        /// Null lists become empty ones. Non-null lists are copied into new lists, so later adds or
        /// removes on the caller's list do not reach this message, though the parameter objects are
        /// shared.
        /// </summary>
        public TraceMessage(KeyMessage key, List<MessageOutput> output, List<MessageInput> input)
        {
            this.key = key;

            if (input == null) {
                this.input = new List<MessageInput>();
            } else {
                this.input = new List<MessageInput>(input);
            }

            if (output == null) {
                this.output = new List<MessageOutput>();
            } else {
                this.output = new List<MessageOutput>(output);
            }
                
        }

        public override string ToString()
        {
            // With no outputs and no inputs the result is empty. With one output named RxBuffer it
            // reads (RxBuffer:<hex> 0h ), each value passing through translateDecToHex.
            string message = "";
            if (output.Count > 0)
            {
                message = "(";
                foreach (MessageOutput _output in output)
                {
                    message = message + _output.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(_output.getParameterValue()) +" 0h "; 
                }
                message = message + ")";
            }
            if (input.Count > 0)
            {
                message = message + "(";
                foreach (MessageInput _input in input)
                {
                    message = message + _input.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(_input.getParameterValue()) + " 0h "; 
                }
                message = message + ")";
            }

            return message;
        }

        /// <summary>
        /// Returns the first output of the given type, or null when none matches.
        /// </summary>
        public override MessageOutput getOutput(OutputType output)
        {
            foreach (MessageOutput outputTmp in this.output)
            {
                if (outputTmp.getTypeOutPut().Equals(output))
                    return outputTmp;
            }
            return null;
        }

        /// <summary>
        /// Matches the parameter name exactly, case included, and returns the first match or null.
        /// </summary>
        public override MessageInput getInput(string input)
        {
            foreach (MessageInput inputTmp in this.input)
            {
                if (inputTmp.getParameter() == input)
                    return inputTmp;
            }
            return null;
        }

        public override KeyMessage getKey()
        {
            

            return key;
        }

        /// <summary>
        /// Returns the internal list itself, so changes made by the caller affect this message.
        /// </summary>
        public override List<MessageOutput> getOutput()
        {
            return output;
        }

        public override List<MessageInput> getInput()
        {
            return input;
        }

       
    }
}
