/*
 * Contract for a network module with address and MAC strings, a child Relation list and an IsNew
 * flag. Update takes a ZigBeeDevice and UpdateType and returns a bool.
 */
namespace ZigBeeDemo
{
    using System.Collections.Generic;
    using EBDemo;
    using System.Windows;

    /// <summary>
    /// 模块接口
    /// </summary>
    public interface IModule
    {
        string Address { get; set; }
        string MAC { get; set; }
        string ParentMAC { get; set; }
        string UniqueAddress { get; set; }
        bool Update(ZigBeeDevice device,UpdateType type);
        bool Equals(object obj);
        List<Relation> Children { get; }
        bool IsNew { get; set; }
    }
}
