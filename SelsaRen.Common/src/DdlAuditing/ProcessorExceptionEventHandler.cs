/*
 * Delegate that receives a DmlOperationProcessor and an Exception and returns nothing.
 */
using System;

namespace SelsaRen.Common.DdlAuditing
{
    public delegate void ProcessorExceptionEventHandler(DmlOperationProcessor processor, Exception exception);
}
