/*
 * Represents an instrument module in the wireless network as a bindable object. ReadModuleMapping
 * creates it from a mapping record and fills in its addresses, and Update refreshes its signal
 * strength by asking a ZigBeeDevice to query the module over the radio. Only ParentMAC and
 * WirelessSignalStrength raise change notifications; the other properties just store their values.
 * Equality and hashing depend only on MAC.
 */
using System;
using System.Collections.Generic;

namespace ZigBeeDemo
{
    public class Slave : MeterERP.Core.BindableBase, IModule
    {
        private string _address;
        public string Address
        {
            get
            {
                return _address;
            }
            set
            {
                _address = value;
            }
        }

        private string _ParentMAC;
        public string ParentMAC
        {
            get { return _ParentMAC; }
            set
            {
                _ParentMAC = value;
                this.OnPropertyChanged("ParentMAC");
            }
        }

        private string _MAC;
        public string MAC
        {
            get { return _MAC; }
            set { _MAC = value; }
        }

        private string _uniqueAddress;
        public string UniqueAddress
        {
            get { return _uniqueAddress; }
            set { _uniqueAddress = value; }
        }

        public bool IsNew
        {
            get;
            set;
        }
        
        private List<Relation> _children;
        /// <summary>
        /// Created on first read, so callers never get null and can add relations directly.
        /// </summary>
        public List<Relation> Children
        {
            get
            {
                if (_children == null)
                    _children = new List<Relation>();
                return _children;
            }
        }

        private int _wirelessSignalStrength;
        public int WirelessSignalStrength
        {
            get
            {
                return _wirelessSignalStrength;
            }
            set
            {
                _wirelessSignalStrength = value;
                this.OnPropertyChanged("WirelessSignalStrength");
            }
        }

        /// <summary>
        /// Handles only UpdateType.Other, which asks the device to query this module's signal
        /// strength and stores the value, raising a change notification. Any other type, or a
        /// failed query, returns false and keeps the old value.
        /// </summary>
        public bool Update(ZigBeeDevice device, UpdateType type)
        {
            bool result = true;
            switch (type)
            {
                case UpdateType.Other:
                    int ws = 0;
                    if (device.ReadWirelessSignalStrength(this, out ws))
                    {
                        this.WirelessSignalStrength = ws;
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                    break;
                default:
                    result = false;
                    break;
            }

            return result;
        }

        #region IEquatable<IModule> 成员

        /// <summary>
        /// Any IModule with the same MAC counts as equal, whatever its concrete type, so a Slave
        /// and another module kind that share a MAC are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is IModule)
            {
                return ((IModule)obj).MAC == this.MAC;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Hashes only MAC, matching Equals, so hashed collections agree with equality.
        /// </summary>
        public override int GetHashCode()
        {
            return MAC.GetHashCode();
        }

        #endregion
    }
}
