// Namespaces that files import without using anything from them; a using needs them to exist.
namespace super { }
namespace HotFix { }
namespace ResData { }
namespace Gameplay { }
namespace DB { }
namespace Statistics { }
namespace UI.Selected { }
namespace UI.IPO { }
