// TabStripControlLibrary: five files of 006 name it (and its Interfaces) in using lines and use no name of it;
// the tab controls they use are RibbonStyle's. The empty namespaces let those using lines stand.
namespace TabStripControlLibrary
{
}

namespace TabStripControlLibrary.Interfaces
{
}
