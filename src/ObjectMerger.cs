/*
 * Merges two objects of the same type field by field, as when combining a global and a local
 * configuration. A scalar public field takes the overriding value unless that value equals a
 * reference default, in which case the initial value is kept. Array fields are merged element by
 * element, matching elements by a key field. The key field for each element type comes from the
 * static, shared list set by SetDescriptors, which must be set before a merge reaches a non-null
 * initial array.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Codice.Client.Extension
{
    /// <summary>
    /// Names the field whose value identifies an element of Type when arrays of it are merged.
    /// </summary>
    public class ObjectDescriptor
    {
        public Type Type;
        public FieldInfo KeyField;

        public ObjectDescriptor(Type type, FieldInfo keyField)
        {
            Type = type;
            KeyField = keyField;
        }
    }

    public class ObjectMerger
    {
        /// <summary>
        /// A fresh instance built from the local object's type, or from the global's when local is
        /// null, serves as the default. A local field still holding its constructor value therefore
        /// does not override.
        /// </summary>
        public static object Merge(object global, object local)
        {
            object _default = null;
            if (global == null)
            {
                if (local == null) return null;
                else _default = local;
            }

            if (local == null)
            {
                if (global == null) return null;
                else _default = global;
            }

            if (_default == null)
                _default = local;

            object result = ConstructObject(_default.GetType());
            return Merge(global, local, result);
        }

        /// <summary>
        /// When one side is null, the other is returned as the same instance; when both are null,
        /// the default is returned. The result is built from the local object's type.
        /// </summary>
        public static object Merge(object global, object local, object _default)
        {
            if (local == null)
            {
                if (global == null) return _default;
                else return global;
            }
            if (global == null)
            {
                if (local == null) return _default;
                return local;
            }

            object result = ConstructObject(local.GetType());
            MergeFields(global, local, _default, result);

            return result;
        }

        public static object ConstructObject(Type t)
        {
            // Throws when the type has no public parameterless constructor.
            ConstructorInfo constructor = t.GetConstructor(new Type[] { });
            return constructor.Invoke(new object[] { });
        }

        static void MergeFields(object initial, object overrides, object _default, object result)
        {
            // Fields are read from the overriding object's type, so the initial and default
            // objects must have each of its public fields.
            FieldInfo[] infos = overrides.GetType().GetFields();
            foreach (FieldInfo field in infos)
                ApplyFieldValueToResult(field, initial, overrides, result, _default);
        }

        static void ApplyFieldValueToResult(FieldInfo field, object initial, object overrides, object result, object _default)
        {
            object overrideValue = field.GetValue(overrides);
            object initialValue = field.GetValue(initial);

            if (field.FieldType.IsArray)
            {
                field.SetValue(result, GetArrayField(initialValue, overrideValue));
            }
            else
            {
                // With default "scm", local "scm" and global "task", the result is "task"; with
                // local "abc" it is "abc". When the default is null, a null override keeps the
                // initial value.
                object defaultValue = field.GetValue(_default);
                if (defaultValue != null)
                {
                    if (defaultValue.Equals(overrideValue))
                    {
                        field.SetValue(result, initialValue);
                    }
                    else
                    {
                        field.SetValue(result, overrideValue);
                    }
                }
                else
                {
                    if (overrideValue == null)
                    {
                        field.SetValue(result, initialValue);
                    }
                    else
                    {
                        field.SetValue(result, overrideValue);
                    }
                }
            }
        }

        static object GetArrayField(object initial, object overrides)
        {
            // With no initial array, the overriding array is used as is and no key is needed.
            if (initial == null) return overrides;
            ArrayList all = new ArrayList();

            FieldInfo key = null;

            // Initial elements come first and keep their order. An element whose key matches an
            // overriding element is replaced by the merge of the two.
            foreach (object o in (Array)initial)
            {
                if (key == null) key = GetKeyForObject(o.GetType());
                if (key == null)
                {

                    return null;
                }
                object value = key.GetValue(o);
                bool isOverwriten = false;
                if (overrides != null)
                {
                    foreach (object o2 in (Array)overrides)
                    {
                        object value2 = key.GetValue(o2);
                        if (value.Equals(value2))
                        {
                            object result = Merge(o, o2);
                            all.Add(result);
                            isOverwriten = true;
                            break;
                        }
                    }
                }
                if (!isOverwriten) all.Add(CopyObject(o));
            }

            if (overrides != null)
            {
                // Overriding elements whose key is absent from the initial array are appended.
                // Initial keys {a, b} and overrides {b, c} give a, merged b, c.
                foreach (object o in (Array)overrides)
                {
                    if (key == null) key = GetKeyForObject(o.GetType());

                    object value = key.GetValue(o);
                    bool inList = false;

                    foreach (object o2 in (Array)initial)
                    {
                        object value2 = key.GetValue(o2);

                        if (value.Equals(value2))
                        {
                            inList = true;
                            break;
                        }
                    }
                    if (!inList) all.Add(CopyObject(o));
                }
            }

            // The result array has the initial array's element type.
            return all.ToArray(initial.GetType().GetElementType());
        }

        static object CopyObject(object obj)
        {
            // Returns the same instance, so merged arrays share unmatched elements with their
            // sources.
            return obj;
        }

        static FieldInfo GetKeyForObject(Type objType)
        {
            // Throws when no descriptors are set or none lists this exact type; a subclass of a
            // listed type does not match.
            if (mDescriptors == null)
                throw new Exception("No key field defined for requested object type: " + objType);

            foreach (ObjectDescriptor descriptor in mDescriptors)
            {
                if (objType.Equals(descriptor.Type))
                    return descriptor.KeyField;
            }

            throw new Exception("No key field defined for requested object type: " + objType);
        }

        public static void SetDescriptors(IList descriptors)
        {
            mDescriptors = descriptors;
        }

        /// <summary>
        /// Static and shared by all merges; each call to SetDescriptors replaces the list.
        /// </summary>
        static IList mDescriptors;
    }

}
