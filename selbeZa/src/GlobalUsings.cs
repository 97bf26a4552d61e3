// The geometry and helper layer (namespace selbeZa.core) is seen by every file of the core, as the callers expect.
global using selbeZa.core;
