/*
 * Declares a callback type that takes one IModule and returns nothing.
 */
namespace EBDemo
{
    public delegate void ModuleActive(ZigBeeDemo.IModule module);
}
