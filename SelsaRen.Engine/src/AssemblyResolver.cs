/*
 * Loads the core engine assembly from a file chosen by process bitness when the runtime cannot
 * find it by name. SetupAssemblyResolver hooks LoadAssembly into the current AppDomain's
 * AssemblyResolve event, so it has to run before any code needs a type from the core assembly.
 * LoadAssembly answers only for that one simple name and returns null for all others.
 */
using System;
using System.IO;
using System.Reflection;

namespace SelsaRen.Engine
{
    public static class AssemblyResolver
    {
        private const string CORE_ASSEMBLY_NAME = "SelsaRen.Engine.Core";
        private const string DLL_X64_SUFFIX = "x64.dll";
        private const string DLL_X86_SUFFIX = "x86.dll";

        private static bool Is64BitProcess
        {
            // A pointer is 8 bytes in a 64-bit process and 4 in a 32-bit one, so comparing
            // IntPtr.Size with sizeof(long) tells the two apart.
            get { return (IntPtr.Size == sizeof(long)); }
        }

        public static void SetupAssemblyResolver()
        {
            // Each call adds another subscription of the same handler to the event.
            AppDomain.CurrentDomain.AssemblyResolve += LoadAssembly;
        }

        private static Assembly LoadAssembly(object sender, ResolveEventArgs args)
        {
            // The requested display name looks like "Name, Version=..., Culture=...,
            // PublicKeyToken=...", and the part before the first comma is the simple name compared
            // below.
            string assemblyName = args.Name.Split(',')[0];

            if (assemblyName == CORE_ASSEMBLY_NAME)
            {
                // The core assembly is looked for beside this one; the name plus suffix gives e.g.
                // "SelsaRen.Engine.Corex64.dll".
                string assemblyPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + CORE_ASSEMBLY_NAME;

                if (Is64BitProcess)
                {
                    assemblyPath += DLL_X64_SUFFIX;
                }
                else
                {
                    assemblyPath += DLL_X86_SUFFIX;
                }

                // Assembly.LoadFrom throws if no file exists at the built path for the current
                // bitness.
                return Assembly.LoadFrom(assemblyPath);
            }

            // Returning null tells the runtime that this handler does not supply the assembly, so
            // other handlers or the usual load failure follow.
            return null;
        }
    }
}
