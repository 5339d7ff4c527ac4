/*
 * Reads and writes values on an object graph through a dotted path such as "A.B.C", where each
 * segment names a public field or property and may carry an integer index like "Items[2]".
 * GetValue and SetValue split the path and walk it segment by segment through GetFieldValue, which
 * tries a field first and falls back to a property. On reads, indexed segments go through an int
 * indexer or a System.Array, but on writes only through a System.Array. Lookup failures raise a
 * plain Exception built by CheckNull or CheckTrue, while a null value reached during a read just
 * yields null.
 */
using System;
using System.Reflection;

namespace Codice.Client.Extension
{
    public class ObjectSolver
    {

        //Allows to get the value from an object with a path. Example: GetValue ( aObject, "A.B.C" );
        public static object GetValue(object target, string property)
        {
            // A null target or a null or empty path returns null rather than throwing, whereas
            // SetValue throws for the same input.
            if (target == null || property == null || property == string.Empty)
                return null;

            string[] properties = property.Split(new char[] { '.' });
            object value = target;
            //solve each property defining the path
            foreach (string prop in properties)
            {
                // Each step uses the previous result as the next target, so "A.B" reads B from the
                // value of A. A missing member throws, and only a member whose value is null stops
                // the walk with null.
                value = GetFieldValue(value, prop);
                if (value == null)
                    return null;
            }
            return value;
        }

        private static object GetFieldValue(object target, string property)
        {
            // The index is parsed before the member lookup, and -1 means there is no usable index,
            // so a segment like "Items[x]" with a non-numeric index returns the whole member
            // rather than an element.
            int arrayIndex = GetIntArrayIndex(property);

            // A field wins over a property with the same clean name, and GetField or GetProperty
            // called with only a name sees public members only.
            FieldInfo field = GetField(target.GetType(), property);
            if (field != null)
                return GetObjectFieldValue(field, arrayIndex, target);

            PropertyInfo prop = GetProperty(target.GetType(), property);
            CheckNull(prop, "Property '{0}' not found on object [{1}]", property, target);
            return GetObjectPropertyValue(prop, arrayIndex, target);
        }

        private static object GetObjectFieldValue(FieldInfo field, int arrayIndex, object target)
        {
            object value = null;

            if (arrayIndex == -1)
            {
                value = field.GetValue(target);
            }
            else
            {
                value = GetIndexedValue(field.GetValue(target), arrayIndex);
            }
            return value;
        }

        private static object GetObjectPropertyValue(PropertyInfo prop, int arrayIndex, object target)
        {
            object value = null;

            if (arrayIndex == -1)
            {
                value = prop.GetValue(target, null);
            }
            else
            {
                object array = prop.GetValue(target, null);
                value = GetIndexedValue(array, arrayIndex);
            }
            return value;
        }

        private static object GetIndexedValue(object array, int index)
        {
            CheckNull(array, "Tried to get an indexed value from a null array.");

            System.Type arrayType = array.GetType();

            // A type that declares default members, such as a C# indexer, is read through its int
            // indexer; otherwise only a real array is accepted.
            MemberInfo[] props = arrayType.GetDefaultMembers();
            if (props != null && props.Length > 0)
            {
                return GetIndexedPropertyValue(array, index, props);
            }

            CheckTrue(arrayType.IsArray, "{0} is not an array type", arrayType);
            //This is an array
            Array arrayValue = array as Array;
            return arrayValue.GetValue(index);
        }

        private static object GetIndexedPropertyValue(object array, int index, MemberInfo[] props)
        {
            // Takes the first property among the default members that has an int index parameter,
            // so a type whose indexers all take other key types, such as string, makes this throw.
            PropertyInfo idx = GetIntIndexMember(props);

            CheckNull(idx, "No property has an integer indexer in the target");

            return idx.GetValue(array, new object[] { index });
        }

        private static PropertyInfo GetIntIndexMember(System.Collections.IList members)
        {
            foreach (MemberInfo member in members)
            {
                PropertyInfo prop = member as PropertyInfo;
                if (prop == null)
                    continue;

                ParameterInfo[] parameters = prop.GetIndexParameters();
                if ((parameters == null) || (parameters.Length == 0))
                    continue;

                foreach (ParameterInfo param in parameters)
                {
                    // A property qualifies if any one of its index parameters is an int, and the
                    // first such property found is returned.
                    if (param.ParameterType == typeof(int))
                        return prop;
                }
            }
            return null;
        }

        private static int GetIntArrayIndex(string property)
        {
            string strIndex = GetArrayIndex(property);

            if (strIndex == null)
                return -1;

            try
            {
                // A parse failure is caught and mapped to -1, the same value used when there are
                // no brackets at all.
                return int.Parse(strIndex);
            }
            catch
            {
                return -1;
            }
        }

        private static string GetArrayIndex(string property)
        {
            // For "Items[2]", '[' is at 5 and ']' at 7, so the substring starts at 6 with length 1
            // and gives "2".
            int startArrayIndex = property.IndexOf('[');
            int endArrayIndex = property.IndexOf(']');

            if ((startArrayIndex == -1) || (endArrayIndex == -1))
                return null;

            startArrayIndex++;
            string index = property.Substring(startArrayIndex, endArrayIndex - startArrayIndex);

            return index;
        }

        private static string GetCleanName(string property)
        {
            int startArrayIndex = property.IndexOf('[');
            // Drops everything from the first '[' on, so "Items[2]" becomes "Items" before the
            // reflection lookup.
            return (startArrayIndex == -1) ? property : property.Substring(0, startArrayIndex);
        }

        private static FieldInfo GetField(System.Type objType, string property)
        {
            return objType.GetField(GetCleanName(property));
        }

        private static PropertyInfo GetProperty(System.Type objType, string property)
        {
            return objType.GetProperty(GetCleanName(property));
        }

        private static void CheckNull(object target, string exceptionMsg, params object[] args)
        {
            if (target == null)
            {
                // The message is formatted only on failure, with args filling the {0} and {1}
                // placeholders.
                throw new Exception(string.Format(exceptionMsg, args));
            }
        }

        private static void CheckTrue(bool condition, string exceptionMsg, params object[] args)
        {
            if (!condition)
            {
                throw new Exception(string.Format(exceptionMsg, args));
            }
        }

        #region Set Value
        public static void SetValue(object target, string property, object val)
        {
            // Unlike GetValue, invalid input throws here instead of returning null.
            CheckTrue((target != null) && (property != null) && (property != string.Empty), "Invalid property '{0}'", property);

            string[] properties = property.Split(new char[] { '.' });
            CheckTrue(properties.Length > 0, "Invalid property specified '{0}'", property);

            object value = target;
            //solve each property defining the path
            for (int i = 0; i < properties.Length - 1; i++)
            {
                string prop = properties[i];
                value = GetFieldValue(value, prop);
                CheckNull(value, "Null value for property '{0}' on object [{1}]", prop, target);
            }
            SetFieldValue(value, properties[properties.Length - 1], val);
        }

        private static void SetFieldValue(object target, string property, object val)
        {
            // Uses the same field-then-property resolution as GetFieldValue, so a segment that is
            // read and a segment that is written resolve to the same member.
            int arrayIndex = GetIntArrayIndex(property);

            FieldInfo field = GetField(target.GetType(), property);
            if (field != null)
            {
                SetObjectFieldValue(field, arrayIndex, target, val);
                return;
            }

            PropertyInfo prop = GetProperty(target.GetType(), property);
            CheckNull(prop, "Property '{0}' not found on object [{1}]", property, target);
            SetObjectPropertyValue(prop, arrayIndex, target, val);
        }

        private static void SetObjectFieldValue(FieldInfo field, int arrayIndex, object target, object val)
        {
            if (arrayIndex == -1)
            {
                // Any non-null value is converted with ToString for string fields; null is set
                // as null.
                if (field.FieldType == typeof(string))
                {
                    //this is so that a string "hello" passed in as
                    //rtfSource.Text = hello  works
                    // strings are NOT object and without this it will throw a
                    // cast exception
                    field.SetValue(target, (val == null) ? null : val.ToString());
                }
                else
                {
                    // Non-string fields receive val unchanged, so its runtime type must already be
                    // assignable to the field type, or reflection throws.
                    field.SetValue(target, val);
                }
                return;
            }

            // An indexed write replaces one element in the array the member already holds, and the
            // member itself is not reassigned.
            object array = field.GetValue(target);
            CheckNull(array, "Tried to set value on null array");
            SetArrayValue(array, val, arrayIndex);
        }

        private static void SetObjectPropertyValue(PropertyInfo prop, int arrayIndex, object target, object val)
        {
            if (arrayIndex == -1)
            {
                if (prop.PropertyType == typeof(string))
                {
                    //this is so that a string "hello" passed in as
                    //rtfSource.Text = hello  works
                    // strings are NOT object and without this it will throw a
                    // cast exception
                    prop.SetValue(target, (val == null) ? null : val.ToString(), null);
                }
                else
                {
                    prop.SetValue(target, val, null);
                }
                return;
            }
            // Writes accept only a System.Array here, because SetArrayValue rejects collections
            // that are reachable only through an indexer.
            object array = prop.GetValue(target, null);
            CheckNull(array, "Tried to set value on null array");
            SetArrayValue(array, val, arrayIndex);
        }

        private static void SetArrayValue(object target, object val, int index)
        {
            Array typedArray = target as Array;
            CheckNull(typedArray, "Try to access {0} item of an array, "
                + "but the target is not an array, it's ({1})", index, target);
            // Array.SetValue checks both the index bounds and whether val fits the element type.
            typedArray.SetValue(val, index);

        }
        #endregion


    }
}
