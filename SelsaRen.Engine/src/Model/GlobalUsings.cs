// The engine's two namespaces see each other: the log model (SelsaRen.Log) and the object model (SelsaRen.Engine).
global using SelsaRen.Engine;
global using SelsaRen.Log;
// The log model's files also import the native core's namespace, whose TransactionId struct would hide the managed one.
global using TransactionId = SelsaRen.Engine.TransactionId;
