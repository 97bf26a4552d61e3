namespace selbeZa.core { }
namespace obbeLiaeter { }
namespace selbeZa.Properties { }
