/*
 * Turns one text line into a reflective call on the scene. Run splits the line into words and
 * drops blanks and # lines, then execute picks a form by its first word and word count. Every path
 * of the form Object.Component.member goes through walk: Scene.Find gives the object, the
 * component is matched by type name, and then fields or properties are followed. parse converts
 * argument text to each target type, and format prints results. An exception from any step becomes
 * a single "error:" line.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace SiegeSong.Example
{
    /// <summary>
    /// Plays the part of input and UI events: each line calls a public method, sets or prints a
    /// field, or runs frames. A wrong line prints its error and the run goes on.
    /// </summary>
    public class Commands
    {
        /// <summary>
        /// Public and non-public instance members, so set and print also reach private fields such
        /// as EquipmentManager's equipmentIndexes.
        /// </summary>
        private const BindingFlags members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        private readonly Scene scene;
        private readonly TextWriter output;

        public Commands(Scene scene, TextWriter output)
        {
            this.scene = scene;
            this.output = output;
        }

        public void Run(string line)
        {
            // Only single spaces separate words, and empty entries are dropped, so runs of spaces
            // are harmless but a tab is not a separator.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
                return;

            try
            {
                execute(words);
            }
            catch (Exception exception)
            {
                // MethodInfo.Invoke wraps whatever the called method throws in a
                // TargetInvocationException, so the inner message is shown; one level only.
                output.WriteLine("error: " + (exception is TargetInvocationException ? exception.InnerException : exception).Message);
            }
        }

        private void execute(string[] words)
        {
            // A known first word with the wrong count falls through to the method form; "set a b"
            // then fails there as a one-part path.
            if (words[0] == "frames" && words.Length == 2)
            {
                scene.Frames((int)parse(words[1], typeof(int)));
            }
            else if (words[0] == "set" && words.Length == 3)
            {
                // walk stops one part short so target owns the member; "set
                // Loot.WorldObject.enabled true" gives Loot's WorldObject, then its field enabled,
                // then parse("true", bool).
                string[] path = words[1].Split('.');
                object target = walk(path, path.Length - 1);
                MemberInfo member = memberOf(target, path[path.Length - 1]);
                // The cast below holds because memberOf returns only a FieldInfo or a
                // PropertyInfo.
                if (member is FieldInfo field)
                    field.SetValue(target, parse(words[2], field.FieldType));
                else
                    ((PropertyInfo)member).SetValue(target, parse(words[2], ((PropertyInfo)member).PropertyType));
            }
            else if (words[0] == "print" && words.Length == 2)
            {
                // print reads every part; "print Player.EquipmentManager.equipmentIndexes" prints
                // "[0, 0, 0]" on a new scene.
                string[] path = words[1].Split('.');
                output.WriteLine(format(walk(path, path.Length)));
            }
            else
            {
                // The method form needs exactly three parts, and the remaining words are its
                // arguments, e.g. "Player.InventoryManager.OpenTransferMenu Chest".
                string[] path = words[0].Split('.');
                if (path.Length != 3)
                    throw new ArgumentException("expected <Object>.<Component>.<Method>, 'set', 'print' or 'frames' in '" + string.Join(" ", words) + "'");
                invoke(walk(path, 2), path[2], words.Skip(1).ToArray());
            }
        }

        /// <summary>
        /// The object named by the first part of the path, its component named by the second,
        /// then each field or property named by the rest, up to count parts.
        /// </summary>
        private object walk(string[] path, int count)
        {
            // Three parts are required even when count is 2, so a bare Object.Component is
            // rejected by every form.
            if (path.Length < 3)
                throw new ArgumentException("expected <Object>.<Component>.<member> in '" + string.Join(".", path) + "'");
            object target = component(path[0], path[1]);
            for (int i = 2; i < count; i++)
            {
                MemberInfo member = memberOf(target, path[i]);
                // A null value partway along makes the next memberOf throw "cannot read ... of
                // null".
                target = member is FieldInfo field ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target);
            }
            return target;
        }

        private Component component(string objectName, string componentName)
        {
            GameObject gameObject = scene.Find(objectName) ?? throw new ArgumentException("no object named " + objectName);
            // The transform is attached as a component too; with two components of one type name,
            // the first added wins.
            return gameObject.GetComponents<Component>().FirstOrDefault(component => component.GetType().Name == componentName)
                ?? throw new ArgumentException(objectName + " has no component " + componentName);
        }

        private static MemberInfo memberOf(object target, string name)
        {
            if (target == null)
                throw new ArgumentException("cannot read " + name + " of null");
            // A field wins over a property of the same name; the message says "field" in both
            // cases.
            return (MemberInfo)target.GetType().GetField(name, members) ?? target.GetType().GetProperty(name, members)
                ?? throw new ArgumentException(target.GetType().Name + " has no field " + name);
        }

        private void invoke(object target, string name, string[] arguments)
        {
            // Among public methods, the first with that name whose parameter count can take this
            // many arguments; overloads are not compared by argument type.
            MethodInfo method = target.GetType().GetMethods().FirstOrDefault(method => method.Name == name
                && arguments.Length <= method.GetParameters().Length
                && arguments.Length >= method.GetParameters().Count(parameter => !parameter.IsOptional))
                ?? throw new ArgumentException(target.GetType().Name + " has no method " + name + " taking " + arguments.Length + " arguments");

            ParameterInfo[] parameters = method.GetParameters();
            // Missing trailing arguments take the parameter's default value; "UpdateStance Right
            // 2" parses Right as EquipableArea.Right and 2 as an int.
            object[] values = parameters.Select((parameter, i) => i < arguments.Length ? parse(arguments[i], parameter.ParameterType) : parameter.DefaultValue).ToArray();
            object result = method.Invoke(target, values);
            // A null result still prints, as "null".
            if (method.ReturnType != typeof(void))
                output.WriteLine(format(result));
        }

        /// <summary>
        /// A number, true/false, an enum's name or number, x,y,z for a Vector3, an object's name
        /// for a GameObject or a component, or null.
        /// </summary>
        private object parse(string text, Type type)
        {
            // The literal word null is passed as null for every type.
            if (text == "null")
                return null;
            // Every failure below, even a missing component, is replaced by one "is not a"
            // message, so the inner reason is lost.
            try
            {
                if (type.IsEnum)
                    return Enum.Parse(type, text);
                if (type == typeof(Vector3))
                {
                    // Axes are comma-separated with no spaces, with '.' as the decimal point, e.g.
                    // 1,2.5,3; fewer than three fails, and extras are ignored.
                    float[] axes = text.Split(',').Select(axis => float.Parse(axis, CultureInfo.InvariantCulture)).ToArray();
                    return new Vector3(axes[0], axes[1], axes[2]);
                }
                if (type == typeof(GameObject))
                    return scene.Find(text) ?? throw new ArgumentException();
                // The component is looked up on the named object by the parameter's type name, so
                // Container with "Chest" gives Chest's Container.
                if (typeof(Component).IsAssignableFrom(type))
                    return component(text, type.Name);
                // Covers numbers, true/false and strings, all read in the invariant culture.
                return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                throw new ArgumentException("'" + text + "' is not a " + type.Name);
            }
        }

        private static string format(object value)
        {
            // value is typed as object, so this is a reference test: a destroyed Object is not
            // "null" here and prints its name.
            if (value == null)
                return "null";
            // Non-string collections print as bracketed lists, with nested ones formatted
            // recursively.
            if (value is IEnumerable items && !(value is string))
                return "[" + string.Join(", ", items.Cast<object>().Select(format)) + "]";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
