/*
 * An attribute for enum declarations that stores a name string, two Type values and a string key,
 * set through the constructors, Name or the Get/Set method pairs; it only holds these values and
 * does no lookup.
 */
using System;

#pragma warning disable
namespace EnumMetadata
{
    [AttributeUsage(AttributeTargets.Enum)]
    internal class EnumMetadataAttribute : Attribute
    {
        private string name;
        private Type mapEnum;
        private Type findEnum;
        private string getNameof;

        /// <summary>
        /// Only name is filled here; both Type fields and the key stay null until their setters are
        /// called.
        /// </summary>
        public EnumMetadataAttribute(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// Fills mapEnum, the field GetResourceType returns, and leaves name null until Name is
        /// set.
        /// </summary>
        public EnumMetadataAttribute(Type type)
        {
            this.mapEnum = type;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public Type GetResourceType()
        {
            return this.mapEnum;
        }

        public void SetResourceType(Type value)
        {
            this.mapEnum = value;
        }

        public Type GetEnumType()
        {
            return this.findEnum;
        }

        public void SetEnumType(Type value)
        {
            this.findEnum = value;
        }

        public string GetKey()
        {
            return this.getNameof;
        }

        public void SetKey(string value)
        {
            this.getNameof = value;
        }
    }
}
