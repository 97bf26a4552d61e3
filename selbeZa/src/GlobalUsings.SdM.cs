// [Sdm(...)] and [SdMAttributeAttribute(...)] are the SdM attribute (unit of measure) written another way.
global using SdmAttribute = selbeZa.SdMAttribute;
global using SdMAttributeAttributeAttribute = selbeZa.SdMAttribute;
