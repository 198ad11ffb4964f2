/*
 * Resolves assemblies that the runtime cannot find by looking for a DLL beside the requesting
 * type's assembly. The base class supplies name-comparison helpers and the file probe; subclasses
 * decide which loaded candidate to accept. The local-folder variant accepts a file whose simple
 * name matches, and returns null on any failure.
 */
namespace FOG.Common.Utilities.Assemblies
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Diagnostics;

    public abstract class AssemblyResolutionHelper
    {
        public abstract Assembly TryResolveAssembly(Type requester, ResolveEventArgs args);

        /// <summary>
        /// Returns the public key token as lowercase hex, two characters per byte; for example,
        /// bytes 0x0A, 0xFF give "0aff". A null token gives an empty string.
        /// </summary>
        protected string GetPublicKeyTokenAsString(AssemblyName assemblyName)
        {
            var builder = new StringBuilder();

            byte[] tokenAsBytes = assemblyName.GetPublicKeyToken();
            if (tokenAsBytes == null)
            {
                return builder.ToString();
            }

            for (int i = 0; i < tokenAsBytes.Length; i++)
            {
                builder.AppendFormat("{0:x2}", tokenAsBytes[i]);
            }

            return builder.ToString();
        }

        protected bool AreAssemblyNamesEqualWeak(AssemblyName name1, AssemblyName name2)
        {
            // Compares only simple names, case-sensitively, ignoring version, culture and key
            // token.
            return name1.Name == name2.Name;
        }

        protected bool AreAssemblyNamesEqualStrongNoVersion(AssemblyName name1, AssemblyName name2)
        {
            // Adds a key token check to the name check, so two unsigned assemblies with the same
            // simple name still count as equal.
            return this.AreAssemblyNamesEqualWeak(name1, name2) && this.GetPublicKeyTokenAsString(name1) == this.GetPublicKeyTokenAsString(name2);
        }

        protected static Assembly TryLoadAssemblyInCurrentLocationByName(Type requester, AssemblyName assemblyName)
        {
            // The probe looks for "<simple name>.dll" in the same folder as the assembly that
            // defines requester.
            string assemblyNameStr = assemblyName.Name + ".dll";
            Assembly assemblyRequester = Assembly.GetAssembly(requester);
            string assemblyLocation = assemblyRequester.Location;
            string requesterDirectory = Path.GetDirectoryName(assemblyLocation);
            // Without a directory there is nowhere to probe, so this logs a trace line and gives
            // up.
            if (string.IsNullOrEmpty(requesterDirectory))
            {
                Trace.WriteLine("Can't find parent directory for current assembly location: " + assemblyLocation);

                return null;
            }

            string possibleAssemblyLocation = Path.Combine(requesterDirectory, assemblyNameStr);
            if (!File.Exists(possibleAssemblyLocation))
            {
                return null;
            }

            // LoadFrom loads from the exact probed path.
            return Assembly.LoadFrom(possibleAssemblyLocation);
        }
    }

    public class AllLocalAssemblyResolutionHelper : AssemblyResolutionHelper
    {
        public override Assembly TryResolveAssembly(Type requester, ResolveEventArgs args)
        {
            try
            {
                // args.Name is a full display name, and the constructor parses out the simple name
                // used for probing.
                var requestedAssemblyName = new AssemblyName(args.Name);
                Assembly assemblyResult = TryLoadAssemblyInCurrentLocationByName(requester, requestedAssemblyName);
                if (assemblyResult == null)
                {
                    return null;
                }

                // A file whose own assembly name differs from the request is loaded but rejected,
                // and null is returned.
                if (this.AreAssemblyNamesEqualWeak(requestedAssemblyName, assemblyResult.GetName()))
                {
                    return assemblyResult;
                }
            }
            catch (Exception e)
            {
                // just ignore any exception 
                // otherwise system behaviour can be broken
                Trace.WriteLine(e);
            }

            return null;
        }
    }
}
