/*
 * Finds and starts an add-in client inside an assembly. The client type is the class that declares
 * the assembly's entry point, created through its parameterless constructor. StartAssembly gets
 * that instance from GetClient and then calls Start with the host, client id and arguments.
 * IsAddinClient checks that same type's interfaces against a given interface's GUID. Because the
 * class derives from MarshalByRefObject, a caller in another application domain can use it through
 * a proxy.
 */
using System;
using System.Reflection;

namespace ZALRELIN.Addins
{
    [Obfuscation]
    public class AddinHelper : MarshalByRefObject
    {
        [Obfuscation]
        public bool StartAssembly(string assemblyName, IAddinHost host, string clientId, string args, out IAddinClient client)
        {
            bool ret = GetClient(assemblyName, out client);

            // Start is called only when a client was created. The result then becomes Start's own
            // return value.
            if (ret == true && client != null)
                ret = client.Start(host, clientId, args);

            return ret;
        }

        [Obfuscation]
        public bool GetClient(string assemblyName, out IAddinClient client)
        {
            bool ret = false;
            client = null;

            // assemblyName is loaded only when GetEntryAssembly returns null. Otherwise the entry
            // assembly is used and the argument is ignored.
            Assembly assembly = Assembly.GetEntryAssembly();

            if (assembly == null)
                assembly = Assembly.LoadFile(assemblyName);

            if (assembly != null)
            {
                MethodInfo method = assembly.EntryPoint;

                if (method != null)
                {
                    Type type = method.DeclaringType;

                    if (type.IsAbstract == false)
                    {
                        // CreateInstance needs a public parameterless constructor and throws
                        // otherwise, and nothing here catches it. A type that does not implement
                        // IAddinClient gives null and a false result.
                        client = Activator.CreateInstance(type) as IAddinClient;
                        ret = client != null;
                    }
                }
            }

            return ret;
        }

        [Obfuscation]
        public bool IsAddinClient(string assemblyName)
        {
            return (IsAddinClient(assemblyName, typeof(IAddinClient)));
        }

        [Obfuscation]
        public bool IsAddinClient(string assemblyName, Type typeOfAddinClient)
        {
            bool ret = false;

            // Load failures from LoadFrom are not caught and reach the caller.
            Assembly assembly = Assembly.LoadFrom(assemblyName);

            MethodInfo method = assembly.EntryPoint;

            if (method != null)
            {
                Type type = method.DeclaringType;

                if (type.IsAbstract == false)
                {
                    // Matching by GUID rather than by Type means a same-GUID interface from
                    // another loaded copy of the defining assembly still counts. GetInterfaces
                    // also includes interfaces inherited from base types.
                    Guid guid = typeOfAddinClient.GUID;

                    Type[] ifaces = type.GetInterfaces();

                    foreach (Type iface in ifaces)
                    {
                        if (iface.GUID == guid)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }

            return ret;
        }
    }
}
