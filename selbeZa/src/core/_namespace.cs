namespace selbeZa.core { }
namespace csiParameter { }
namespace selbeZa.Properties { }
