/*
 * Writes compile results as an indented tree, two spaces per level: Print recurses into
 * sub-results one level deeper and hands each config data entry to PrintValue. PrintValue opens
 * objects by reflection down to a fixed depth. PrintErrors and PrintMessages write one line per
 * entry and are called both from Print and from the start's other code. Null errors or null config
 * data print nothing rather than failing.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using DortaTor.TypeDefinitions;
using DortaTor.TypeDefinitions.CodeGenerator;

namespace DortaTor.Start
{
    /// <summary>Prints what the plug-ins hand back: compile results with their nested results and config data, errors, messages.</summary>
    internal static class ResultPrinter
    {
        // How deep config data objects are opened (a node property: its policy's members).
        private const int ObjectDepth = 2;

        public static void Print(TextWriter output, ICompileResult result, int indent = 0)
        {
            var pad = new string(' ', 2 * indent);
            output.WriteLine(pad + result.Name + " [" + result.Uid + "] " + result.GetType().Name + " of " + result.PluginName);
            foreach (var member in new[] { "TypeIdentifier", "CommunicationProtocol", "DeviceAddress" })
            {
                // These members are looked up by reflection because only some result types declare
                // them; a type without one skips that line.
                var property = result.GetType().GetProperty(member);
                if (property != null)
                {
                    output.WriteLine(pad + "  " + member + " = " + property.GetValue(result));
                }
            }

            PrintErrors(output, result.CompileErrors, pad + "  ");
            // Used only when ConfigData exists and is an IDictionary<string, object>; any other
            // type or a missing property leaves nothing to print.
            var configData = result.GetType().GetProperty("ConfigData")?.GetValue(result) as IDictionary<string, object>;
            foreach (var entry in configData ?? new Dictionary<string, object>())
            {
                // At ObjectDepth 2 a config object prints its members, and their object members
                // print only as type names.
                PrintValue(output, entry.Key, entry.Value, pad + "  ", ObjectDepth);
            }

            foreach (var sub in result.SubCompileResults)
            {
                Print(output, sub, indent + 1);
            }
        }

        public static void PrintErrors(TextWriter output, AdiError errors, string pad = "")
        {
            // Both a null AdiError and a null Errors dictionary print nothing.
            foreach (var error in errors?.Errors ?? new Dictionary<string, string>())
            {
                output.WriteLine(pad + "error " + error.Key + ": " + error.Value);
            }
        }

        public static void PrintMessages(TextWriter output, IEnumerable<Message> messages)
        {
            foreach (var message in messages)
            {
                output.WriteLine("[" + message.MessageType + "] " + message.Text);
            }
        }

        // Plain values in one line; lists by their count; objects by their public members, depth levels deep.
        public static void PrintValue(TextWriter output, string name, object value, string pad, int depth)
        {
            // Null, strings, primitives, enums and decimal are leaves printed on one line; null
            // shows as the text null.
            if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum || value is decimal)
            {
                output.WriteLine(pad + name + " = " + (value ?? "null"));
            }
            else if (value is ICollection collection)
            {
                // Collections show only their count, so list contents are never opened at any
                // depth.
                output.WriteLine(pad + name + " = " + value.GetType().Name + " (" + collection.Count + " items)");
            }
            else if (depth == 0)
            {
                // Depth counts down by one per nested object: starting at 2, the object and its
                // member objects are opened, and objects one level below those print only their
                // type name here.
                output.WriteLine(pad + name + " = " + value.GetType().Name);
            }
            else
            {
                output.WriteLine(pad + name + ": " + value.GetType().Name);
                var type = value.GetType();
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    PrintValue(output, field.Name, field.GetValue(value), pad + "  ", depth - 1);
                }

                // Indexers and write-only properties are skipped, since they cannot be read
                // without arguments.
                foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.GetIndexParameters().Length == 0))
                {
                    object member;
                    try
                    {
                        member = property.GetValue(value);
                    }
                    catch (TargetInvocationException e)
                    {
                        // A getter that throws prints its inner exception's message in parentheses
                        // instead of stopping the whole print.
                        member = "(" + e.InnerException?.Message + ")";
                    }

                    PrintValue(output, property.Name, member, pad + "  ", depth - 1);
                }
            }
        }
    }
}
