// The geometry and helper layer (namespace selbeZa.core) is seen by every file of the core, as the callers expect.
global using selbeZa.core;
// [Sdm(...)] and [SdMAttributeAttribute(...)] are the SdM attribute (unit of measure) written another way.
global using SdmAttribute = selbeZa.SdMAttribute;
global using SdMAttributeAttributeAttribute = selbeZa.SdMAttribute;
