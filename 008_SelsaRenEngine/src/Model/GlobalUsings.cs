// The engine's two namespaces see each other: 007's log model (SelsaRen.Log) and 008's object model (SelsaRen.Engine).
global using SelsaRen.Engine;
global using SelsaRen.Log;
// 007's files also import the native core's namespace, whose TransactionId struct would hide the managed one.
global using TransactionId = SelsaRen.Engine.TransactionId;
