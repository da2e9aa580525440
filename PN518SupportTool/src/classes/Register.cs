using System;
using System.Collections.Generic;

#pragma warning disable 87, 1591

namespace PN518SupportTool.classes {
    /// <summary>
    /// Class representing a PN518 register 
    /// A register is either generic (no protocol related functions) or protocol dependent (RF functions)
    /// </summary>
    public class Register {
        /// <summary>Name of the register. For example: ModWidthReg</summary>
        private string name;

        /// <summary>Description of the register. For example: Perform ANTENNA CONTROL</summary>
        private string description;

        /// <summary>Address of the register</summary>
        private byte address;

        /// <summary>Register map which describes the behavior of each bit</summary>
        private RegisterLayout registerLayout;

        /// <summary>Map: Key: protocol (in case of generic register => generic protocol), value: value of the register</summary>
        private Dictionary<Protocol, uint> listProtocol;

        /// <summary>
        /// constructor that initialize our Register
        /// </summary>
        public Register() {
            // Every field except name gets a non-null default here, so getMap, getListProtocol and
            // getDescription never return null on a fresh register.
            this.registerLayout = new RegisterLayout();
            this.listProtocol = new Dictionary<Protocol, uint>();
            this.description = "";
        }

        /// <summary>
        /// addProtocol take a protocol, and a value, then fill our listProtocol
        /// </summary>
        /// <param name="protocol">current protocol</param>
        /// <param name="value">value to add</param>
        public void addProtocol(Protocol protocol, uint value) {
            // The indexer adds or overwrites, so a protocol that is already a key is updated
            // rather than throwing as Dictionary.Add would.
            listProtocol[protocol] = value;
        }

        /// <summary>
        /// getValue return the uint correspondent to the Protocol given in argument
        /// </summary>
        /// <param name="protocol">protocol</param>
        /// <returns>value of the register</returns>
        public uint getValue(Protocol protocol) {
            // The lookup compares getIndex() rather than using the dictionary key, so a different
            // Protocol instance with the same index still finds the value.
            foreach (KeyValuePair<Protocol, uint> listedProtocol in listProtocol) {
                if (listedProtocol.Key.getIndex() == protocol.getIndex())
                    return listedProtocol.Value;
            }
            // A protocol with no entry reads as 0, which cannot be told apart from a stored value
            // of 0.
            return 0;
        }

        /// <summary>
        /// setValue take a protocol and an uint and replace the corresponding value in our listProtocol
        /// </summary>
        /// <param name="protocol">current protocol</param>
        /// <param name="value">value to add</param>
        public void setValue(Protocol protocol, uint value) {
            // A protocol whose index is not listed is silently ignored; use addProtocol to create
            // an entry.
            foreach (KeyValuePair<Protocol, uint> listedProtocol in listProtocol) {
                if (listedProtocol.Key.getIndex() == protocol.getIndex()) {
                    // Writing to an existing key keeps the key set unchanged. The break leaves the
                    // loop at once, before the enumerator can advance over the modified
                    // dictionary.
                    listProtocol[listedProtocol.Key] = value;
                    break;
                }
            }
        }

        /// <summary>
        /// setRegisteLayout takes a RegisterLayout and associates it to the register
        /// </summary>
        /// <param name="map">The RegisterLayout to associate</param>
        public void setRegisterLayout(RegisterLayout map) {
            this.registerLayout = map;
        }

        /// <summary>
        /// getName returns the name of the register
        /// </summary>
        /// <returns></returns>
        public string getName() {
            return this.name;
        }

        /// <summary>
        /// getDescription returns the description of the register
        /// </summary>
        /// <returns></returns>
        public string getDescription() {
            return this.description;
        }

        /// <summary>
        /// getAddress returns the address of the register
        /// </summary>
        /// <returns></returns>
        public byte getAddress() {
            return this.address;
        }

        /// <summary>
        /// getMap returns the RegisterLayout of the register
        /// </summary>
        /// <returns>The RegisterLayout of the register</returns>
        public RegisterLayout getMap() {
            return this.registerLayout;
        }

        /// <summary>
        /// setName takes a string and affects it to our register's name
        /// </summary>
        /// <param name="name">string to be affected</param>
        /// <exception cref="RegisterLayoutException">Thrown when the regiser name is not correct</exception>
        public void setName(string name) {
            // Only spaces are stripped, so a name made of tabs or newlines passes. A null name
            // throws NullReferenceException here instead of RegisterLayoutException.
            if (name.Replace(" ", "").Equals("")) {
                throw new RegisterLayoutException("Register name must not be empty");
            }
            this.name = name;
        }

        /// <summary>
        /// setDescription takes a string and affects it to our register's description
        /// </summary>
        /// <param name="description">The description to be affected</param>
        public void setDescription(string description) {
            this.description = description;
        }

        /// <summary>
        /// setAddress takes an 8 bits length unsigned int and affects it to our register's address
        /// </summary>
        /// <param name="address">The address to be affected</param>
        public void setAddress(byte address) {
            this.address = address;
        }

        /// <summary>
        /// getListProtocol returns our listProtocol (our register map) 
        /// </summary>
        /// <returns>a dictionnary of Protocol/value</returns>
        public Dictionary<Protocol, uint> getListProtocol() {
            // The live dictionary is returned, so callers that change it change this register.
            return listProtocol;
        }

        /// <summary>
        /// To see if 2 Register are the same
        /// </summary>
        /// <param name="obj">The object to compare with</param>
        /// <returns>true if the object are the same</returns>
        public override bool Equals(object obj) {
            Register otherRegister = (Register)obj;
            // Two registers count as equal when either the address or the name matches. For
            // example, two different names that share address 0x12 compare equal. Passing a
            // non-Register object throws InvalidCastException.
            return otherRegister.getAddress() == this.address || otherRegister.getName() == this.name;
        }

        /// <summary>
        /// GetHashCode default function called by windows
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode() {
            // Equals is overridden but the hash stays reference-based, so equal registers can hash
            // differently, and hashed collections will not treat them as duplicates.
            return base.GetHashCode();
        }
    }
}
