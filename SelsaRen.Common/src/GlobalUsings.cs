// The common library writes the log model's classes (DmlLogOperation, InsertRowOperation, Row, Field …) as engine names; they live
// in SelsaRen.Log (built into the engine assembly), which the engine's own code sees the same way.
global using SelsaRen.Log;
