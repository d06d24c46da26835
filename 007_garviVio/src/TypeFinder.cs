/*
 * Looks up a type by its simple, case-sensitive name inside an assembly loaded from the path
 * Paths.AssemblyFullPath gives for assemblyName, returning null when no type matches.
 */
using System;
using System.Reflection;
using Sage.Configuration;

namespace garviVio
{
    public class TypeFinder
    {
        public TypeFinder()
        {
        }

        static public System.Type FindType(string assemblyName, string name)
        {
            System.Type rtnType = null;
            string path = Paths.AssemblyFullPath(assemblyName);
            System.Reflection.Assembly assm = Assembly.LoadFrom(path);
            System.Reflection.Module[] modules = assm.GetModules();

            if (modules != null)
            {
                foreach (System.Reflection.Module recmod in modules)
                {
                    System.Type[] types = recmod.GetTypes();

                    if (types != null)
                        foreach (System.Type testType in types)
                            if (testType.Name == name)
                            {
                                rtnType = testType;
                                // This break leaves only the inner loop, so a same-named type in a
                                // later module replaces an earlier match.
                                break;
                            }
                }
            }
            return rtnType;
        }
    }

}
