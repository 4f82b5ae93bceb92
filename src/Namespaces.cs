// Namespaces that src imports but that hold none of the project's types.
namespace Assets.Scripts { }
namespace Formats { }
namespace ApplicationCommons { }
