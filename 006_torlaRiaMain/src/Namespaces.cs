// Namespaces that 006's files name in using directives but that hold none of the types those files use:
// declared empty, so that the using lines compile.
namespace Aspose.Cells.Charts { }
namespace Aspose.Cells.Rendering { }
namespace Selbera.Comm.Resource { }
namespace Selbera.Domain.Collector { }
namespace torlaRia.Main.View { }
