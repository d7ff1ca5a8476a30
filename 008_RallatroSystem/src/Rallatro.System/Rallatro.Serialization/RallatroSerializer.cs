/*
 * Converts object graphs whose classes carry [RallatroSerializable] into a compressed binary
 * stream and back. Serialize writes, for each object, the type's full name and a member count,
 * then each public instance field and read-write property as a name, a tag byte and a value.
 * Simple values go through the writer's WriteObject, nested objects recurse, and arrays of objects
 * carry an element type name and a length. The result is compressed with MiniLZO. Deserialize
 * decompresses the data, creates each object by type name from the executing assembly, and assigns
 * members by name.
 */
using System;
using System.Data;
using System.Reflection;
using System.Collections.Generic;
using SimmoTech.Utils.Compression;
using SimmoTech.Utils.Serialization;

namespace Rallatro.Serialization
{
    /// <summary>
    /// Сериализатор объектов.
    /// </summary>
    public static class RallatroSerializer
    {
        /// <summary>
        /// Tag byte written before each member value. DeserializeMemeber reads it back to choose
        /// how to read the value, so these numbers are part of the stream format.
        /// </summary>
        enum SerializedType
        {
            Class = 1,
            ClassArray = 2,
            SimpleType = 3
        }

        /// <summary>
        /// Сериализует объект.
        /// </summary>
        /// <param name="value">Объект.</param>
        public static byte[] Serialize(object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            byte[] xmlBytes;
            using (SerializationWriter writer = new SerializationWriter())
            {
                // The root is always written as a class, so its runtime type must carry the
                // attribute.
                SerializeClass(value, value.GetType(), writer);
                xmlBytes = writer.ToArray();
            }

            // Compression runs once over the finished stream, and Deserialize decompresses it
            // before reading anything.
            return MiniLZO.Compress(xmlBytes);
        }

        /// <summary>
        /// Handles null, simple values and arrays of simple elements, which Deserialize reads back
        /// with ReadObject.
        /// </summary>
        private static void SerializeSimpeType(object value, SerializationWriter writer)
        {
            writer.WriteObject(value);
        }

        private static void SerializeClass(object value, Type type, SerializationWriter writer)
        {
            try
            {
                // The declared type must be assignable from the actual value, otherwise the value
                // is rejected.
                if (!type.IsAssignableFrom(value.GetType()))
                {
                    throw new ArgumentException(
                        string.Format("Тип '{0}' не унаследован от '{1}'.", type, value.GetType()),
                        "type");
                }

                // A marked runtime type replaces the declared one, so a subclass writes its own
                // name and members. If only the declared base is marked, the object is written and
                // later recreated as that base.
                if (IsSerializableType(value.GetType()))
                {
                    type = value.GetType();
                }

                if (!IsSerializableType(type))
                {
                    throw new RallatroSerializationException(string.Format(
                        "Тип '{0}' не помечен как сериализуемый. Тип должен иметь атрибут [RallatroSerializable], чтобы поддерживать сериализацию.",
                        type.FullName));
                }

                // Object layout: type full name, member count, then that many member records.
                writer.Write(type.FullName);
                MemberInfo[] members = FindMembers(type);
                writer.Write(members.Length);
                foreach (MemberInfo member in members)
                {
                    if (member is FieldInfo)
                    {
                        FieldInfo field = (FieldInfo)member;
                        object fieldValue = field.GetValue(value);
                        try
                        {
                            // Member failures are wrapped with the member name.
                            // OutOfMemoryException is rethrown unwrapped.
                            SerializeMember(field.Name, fieldValue, field.FieldType, writer);
                        }
                        catch (OutOfMemoryException)
                        {
                            throw;
                        }
                        catch (Exception ex)
                        {
                            throw new RallatroSerializationException(
                                string.Format("Не удалось сериализовать поле '{0}'.", field.Name), ex);
                        }
                    }
                    else if (member is PropertyInfo)
                    {
                        PropertyInfo prop = (PropertyInfo)member;
                        object propValue = prop.GetValue(value, null);
                        try
                        {
                            // Property failures are wrapped with the property name, in the same
                            // way as fields.
                            SerializeMember(prop.Name, propValue, prop.PropertyType, writer);
                        }
                        catch (OutOfMemoryException)
                        {
                            throw;
                        }
                        catch (Exception ex)
                        {
                            throw new RallatroSerializationException(
                                string.Format("Не удалось сериализовать свойство '{0}'.", prop.Name), ex);
                        }
                    }
                }
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception ex)
            {
                // Each nesting level adds its own wrapper, so the exception chain runs from the
                // outer type down to the member that failed.
                throw new RallatroSerializationException(
                    string.Format("Ошибка при сериализации типа '{0}'.", type.FullName),
                    ex);
            }
        }

        private static void SerializeClassArray(Array value, Type memberType, SerializationWriter writer)
        {
            // Writes the declared element type name and the length. Each item then writes its own
            // type name through SerializeClass.
            writer.Write(memberType.GetElementType().FullName);
            writer.Write(value.Length);

            foreach (object item in value)
            {
                SerializeClass(item, memberType.GetElementType(), writer);
            }
        }

        /// <summary>
        /// Member layout: name, tag byte, then the value in the form the tag selects.
        /// </summary>
        private static void SerializeMember(string name, object value, Type memberType, SerializationWriter writer)
        {
            writer.Write(name);
            // null is always written as a simple value, whatever the declared type.
            if (value == null)
            {
                writer.Write((byte)SerializedType.SimpleType);
                SerializeSimpeType(value, writer);
            }
            else
            {
                if (memberType.IsArray)
                {
                    // Arrays of simple elements, such as int[] or byte[], go to WriteObject whole.
                    if (IsSimpleType(memberType.GetElementType()))
                    {
                        writer.Write((byte)SerializedType.SimpleType);
                        SerializeSimpeType(value, writer);
                    }
                    else
                    {
                        writer.Write((byte)SerializedType.ClassArray);
                        SerializeClassArray((Array)value, memberType, writer);
                    }
                }
                else
                {
                    // The choice depends on the declared member type. A member declared as object
                    // is treated as a class, so its value must be of a marked type.
                    if (IsSimpleType(memberType))
                    {
                        writer.Write((byte)SerializedType.SimpleType);
                        SerializeSimpeType(value, writer);
                    }
                    else
                    {
                        writer.Write((byte)SerializedType.Class);
                        SerializeClass(value, memberType, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Collects public instance fields and properties that have both a getter and a setter.
        /// Deserialization matches members by name, so their order in the stream does not matter.
        /// </summary>
        private static MemberInfo[] FindMembers(Type type)
        {
            List<MemberInfo> fields = new List<MemberInfo>();
            foreach (MemberInfo member in type.GetMembers(BindingFlags.Instance | BindingFlags.Public))
            {                
                if (member is FieldInfo)
                {
                    fields.Add(member);
                }
                else if (member is PropertyInfo)
                {
                    PropertyInfo prop = (PropertyInfo)member;
                    // Read-only properties are skipped because deserialization could not assign
                    // them.
                    if (prop.CanRead && prop.CanWrite)
                    {
                        fields.Add(member);
                    }
                }
            }
            return fields.ToArray();
        }

        /// <summary>
        /// Десериализует объект.
        /// </summary>
        /// <param name="data">Данные для десериализации.</param>
        /// <returns>Объект.</returns>
        public static object Deserialize(byte[] data)
        {
            if (data == null)
            {
                throw new ArgumentNullException("data");
            }

            // Decompression comes first, because the reader works on the uncompressed bytes.
            byte[] xmlBytes = MiniLZO.Decompress(data);

            using (SerializationReader reader = new SerializationReader(xmlBytes))
            {
                return DeserializeClass(reader);
            }
        }

        private static object DeserializeClass(SerializationReader reader)
        {
            string typeName = reader.ReadString();
            try
            {
                // Types are resolved only in the executing assembly.
                Assembly asm = Assembly.GetExecutingAssembly();
                Type objType = asm.GetType(typeName);
                // An unknown type passes this check, but CreateInstance then returns null and a
                // TypeLoadException follows.
                if (objType != null && !IsSerializableType(objType))
                {
                    throw new RallatroSerializationException(string.Format(
                        "Тип '{0}' не помечен как сериализуемый.", typeName));
                }
                // CreateInstance uses the public parameterless constructor, so marked types need
                // one.
                object obj = asm.CreateInstance(typeName);
                if (obj == null)
                {
                    throw new TypeLoadException(
                        string.Format("Не удалось создать тип '{0}', т.к. он не найден в текущей сборке '{1}'.",
                        typeName, asm.FullName));
                }                

                // The count comes from the stream, and members are assigned in stream order.
                int memberCount = reader.ReadInt32();
                for (int i = 0; i < memberCount; i++)
                {
                    DeserializeMemeber(obj, reader);
                }

                return obj;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new RallatroSerializationException(
                    string.Format("Ошибка при десериализации типа {0}.", typeName),
                    ex);
            }
        }

        private static Array DeserializeClassArray(SerializationReader reader)
        {
            string typeName = reader.ReadString();
            int arrayLength = reader.ReadInt32();

            // For arrays the element type must be found; it is not created through CreateInstance.
            Type type = Assembly.GetExecutingAssembly().GetType(typeName);
            if (type == null)
            {
                throw new TypeLoadException(string.Format("Тип '{0}' не найден.", typeName));
            }
            if (!IsSerializableType(type))
            {
                throw new RallatroSerializationException(string.Format(
                    "Тип '{0}' не помечен как сериализуемый.", typeName));
            }
            // Each element takes at least one byte, so a length larger than the bytes left cannot
            // be valid. For example, 50 elements with 10 bytes remaining are rejected before the
            // array is allocated.
            if (arrayLength < 0 || arrayLength > reader.BaseStream.Length - reader.BaseStream.Position)
            {
                throw new RallatroSerializationException(string.Format(
                    "Недопустимая длина массива: {0}.", arrayLength));
            }
            Array arr = Array.CreateInstance(type, arrayLength);

            for (int i = 0; i < arrayLength; i++)
            {
                object item = DeserializeClass(reader);
                arr.SetValue(item, i);
            }
            return arr;
        }

        private static void DeserializeMemeber(object obj, SerializationReader reader)
        {
            string memberName = reader.ReadString();
            try
            {
                object value = null;
                // A tag outside the three known values leaves value as null, and null is assigned.
                SerializedType type = (SerializedType)reader.ReadByte();
                if (type == SerializedType.SimpleType)
                {
                    value = reader.ReadObject();
                }
                else if (type == SerializedType.Class)
                {
                    value = DeserializeClass(reader);
                }
                else if (type == SerializedType.ClassArray)
                {
                    value = DeserializeClassArray(reader);
                }

                // The member is looked up by name on the target's runtime type, and the first
                // match is used.
                MemberInfo[] mis = obj.GetType().GetMember(
                    memberName,
                    MemberTypes.Field | MemberTypes.Property,
                    BindingFlags.Instance | BindingFlags.Public);

                // A member name in the stream that the target type lacks fails that member,
                // wrapped with its name.
                if (mis.Length == 0)
                {
                    throw new RallatroSerializationException(string.Format(
                        "У конечного типа отсутствует поле либо свойство с именем '{0}'.", memberName));
                }

                SetMemberValue(obj, mis[0], value);
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new RallatroSerializationException(
                    string.Format("Не удалось десериализовать поле либо свойство {0}.", memberName),
                    ex);
            }
        }

        private static void SetMemberValue(object obj, MemberInfo member, object value)
        {
            if (member is FieldInfo)
            {
                FieldInfo field = (FieldInfo)member;
                value = ConvertValue(value, field.FieldType);
                ((FieldInfo)member).SetValue(obj, value);
            }
            else if (member is PropertyInfo)
            {
                PropertyInfo prop = (PropertyInfo)member;
                // This case arises when the stream names a property that is read-only on the
                // target type.
                if (!prop.CanWrite)
                {
                    throw new InvalidOperationException("Свойство только для чтения.");
                }
                value = ConvertValue(value, prop.PropertyType);
                prop.SetValue(obj, value, null);
            }
        }

        /// <summary>
        /// The only conversion made: a value for a nullable enum becomes that enum. For example, a
        /// boxed int 2 assigned to a MyEnum? member becomes MyEnum value 2. Every other value is
        /// passed through unchanged.
        /// </summary>
        private static object ConvertValue(object value, Type targetType)
        {
            if (value != null)
            {
                if (IsNullable(targetType))
                {
                    Type undelyingType = Nullable.GetUnderlyingType(targetType);
                    if (undelyingType.IsEnum)
                    {
                        return Enum.ToObject(undelyingType, value);
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Types written whole by WriteObject, including enums, nullable types, DataTable, DataSet
        /// and byte[].
        /// </summary>
        private static bool IsSimpleType(Type type)
        {
            return type == typeof(byte)
                || type == typeof(sbyte)
                || type == typeof(short)
                || type == typeof(ushort)
                || type == typeof(int)
                || type == typeof(uint)
                || type == typeof(long)
                || type == typeof(ulong)
                || type == typeof(decimal)
                || type == typeof(Single)
                || type == typeof(double)
                || type == typeof(bool)
                || type == typeof(char)
                || type == typeof(string)
                || type == typeof(DateTime)
                || type == typeof(System.DBNull)
                || type == typeof(Guid)
                || type == typeof(TimeSpan)
                || type == typeof(Type)
                || type.IsEnum
                || IsNullable(type)
                || type == typeof(DataTable)
                || type == typeof(DataSet)
                || type == typeof(byte[]);
        }

        private static bool IsNullable(Type type)
        {
            return type.IsGenericType &&
                type.GetGenericTypeDefinition() == typeof(Nullable<>);
        }

        private static bool IsSerializableType(Type type)
        {
            // inherit is false, so each derived type needs its own attribute.
            object[] attrs = type.GetCustomAttributes(typeof(RallatroSerializableAttribute), false);
            return attrs.Length > 0;
        }
    }
}
