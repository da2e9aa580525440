/*
 * Implements Message as a key plus two lists of named byte-array parameters, outputs and inputs,
 * which the constructor copies so later changes to the caller's lists don't reach the message.
 * Lookups scan a list in order and return the first match or null, and ToString renders each
 * nonempty list as one parenthesised group of name and hex pairs.
 */
using System;
using System.Collections.Generic;


namespace PN518SupportTool.classes
{
    public class DisplayMessage : Message
    {
        /**********************Attributes*********************************************/
        private KeyMessage key;
        private List<MessageOutput> output;
        private List<MessageInput> input;

        /***************************Constructor*********************************************/
        public DisplayMessage(KeyMessage key) : this(key, null, null)
        {
        }

        /// <summary>
        /// Passing null for either list gives an empty list; non-null lists are copied shallowly,
        /// so the MessageOutput and MessageInput objects themselves stay shared with the caller.
        /// </summary>
        public DisplayMessage(KeyMessage key, List<MessageOutput> output, List<MessageInput> input)
        {
            this.key = key;

            if (input == null)
            {
                this.input = new List<MessageInput>();
            }
            else
            {
                this.input = new List<MessageInput>(input);
            }

            if (output == null)
            {
                this.output = new List<MessageOutput>();
            }
            else
            {
                this.output = new List<MessageOutput>(output);
            }
        }

        /*******************************************************************/
        public override string ToString()
        {
            // With no outputs and no inputs the result is an empty string; one output A and one
            // input B give two groups, (A:x 0h ) then (B:y 0h ), where x and y are what
            // PN518GUI_Tools.translateDecToHex returns for each value.
            string result = "";

            if (output.Count > 0)
            {
                result = "(";

                foreach (MessageOutput outputMsg in output)
                {
                    result = result + outputMsg.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(outputMsg.getParameterValue()) + " 0h ";
                }
                result = result + ")";
            }

            if (input.Count > 0)
            {
                result = result + "(";
                foreach (MessageInput inputMsg in input)
                {
                    result = result + inputMsg.getParameter() + ":" + PN518GUI_Tools.translateDecToHex(inputMsg.getParameterValue()) + " 0h ";
                }
                result = result + ")";
            }
            return result;
        }
        /************************************accesseurs******************************************/
        public override MessageOutput getOutput(OutputType output)
        {
            foreach (MessageOutput msg in this.output)
            {
                // Matches by OutputType, so outputs built from a parameter name carry type NONE
                // and are found only by asking for NONE, where the first such one wins.
                if (msg.getTypeOutPut().Equals(output))
                    return msg;
            }
            return null;
        }
        /*********************************************************************************/
        public override MessageInput getInput(string input)
        {
            foreach (MessageInput msg in this.input)
            {
                // Compares names with ordinal, case-sensitive string equality; the first match is
                // returned.
                if (msg.getParameter() == input)
                    return msg;
            }
            return null;
        }
        /**************************************************************************************/
        public override KeyMessage getKey()
        {
            return key;
        }
        /***********************************************************************/
        public override List<MessageOutput> getOutput()
        {
            // Returns the internal list itself, so a caller adding or removing items changes this
            // message.
            return output;
        }
        /***********************************************************************/
        public override List<MessageInput> getInput()
        {
            // Like getOutput(), this hands out the live list rather than a copy.
            return input;
        }
    }
}
