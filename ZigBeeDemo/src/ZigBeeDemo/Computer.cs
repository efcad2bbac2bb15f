/*
 * Holds one network node for data binding. MAC, ParentMAC, UniqueAddress and Channel raise change
 * notifications, while Address and IsNew do not. Identity is the MAC alone, so Equals and
 * GetHashCode treat any IModule with the same MAC as the same node.
 */
using System.Collections.Generic;
using MeterERP.Core;

namespace ZigBeeDemo
{
    public class Computer : BindableBase, IModule
    {
        private string _address;

        private string _ParentMAC;
        private string _MAC;
        private string _uniqueAddress;
        private string _channel;
        private List<Relation> _children;

        public string Address
        {
            get { return _address; }
            set { _address = value; }
        }

        public string ParentMAC
        {
            get { return _ParentMAC; }
            set
            {
                _ParentMAC = value;
                OnPropertyChanged("ParentMAC");
            }
        }

        public string MAC
        {
            get { return _MAC; }
            set
            {
                _MAC = value;
                OnPropertyChanged("MAC");
            }
        }

        public string UniqueAddress
        {
            get { return _uniqueAddress; }
            set
            {
                _uniqueAddress = value;
                OnPropertyChanged("UniqueAddress");
            }
        }

        public string Channel
        {
            get { return _channel; }
            set
            {
                _channel = value;
                OnPropertyChanged("Channel");
            }
        }

        public bool IsNew { get; set; }

        /// <summary>
        /// Created on first read and never replaced, so callers add children to the returned list.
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

        /// <summary>
        /// Ignores both arguments and always reports success.
        /// </summary>
        public bool Update(ZigBeeDevice device, UpdateType type)
        {
            return true;
        }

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
        /// MAC must be set before the object is used as a hash key, since a null MAC throws here.
        /// Changing MAC afterwards changes the hash.
        /// </summary>
        public override int GetHashCode()
        {
            return MAC.GetHashCode();
        }
    }
}
