// jalsaRen.Shared.XmlSerializers.dll: the serializer assembly of jalsaRen.Shared, the older home of the web
// service proxy (the settings still carry its name). No assembly of the tree is named jalsaRen.Shared, so there is
// nothing to serialize: this file compiles to an assembly with no types, which InMemoryAssemblyResolver loads
// from the install folder beside jalsaRen.Core.XmlSerializers.dll.
