/*
 * Lets a class describe itself to the component model: each ICustomTypeDescriptor query is
 * answered by the static TypeDescriptor for the object's runtime type, and GetPropertyOwner
 * returns the object itself, so property descriptors read and write values on it. Every member is
 * virtual, so a subclass can replace single answers, such as filtering GetProperties, and keep the
 * rest.
 */
using System;
using System.ComponentModel;

namespace com.peldenia.PC.Util.ComponentModel
{
    /// <summary>
    /// 프로퍼티 그리드에 사용할 수 있는 프로퍼티를 제공하는 TypeDescriptor의 자체로 사용할 수 있는 타입 디스크립터 클래스
    /// </summary>
    public abstract class ReflectiveTypeDescriptor: ICustomTypeDescriptor
    {
        Type _type;

        public ReflectiveTypeDescriptor()
        {
            // GetType is called on the object being constructed, so it gives the most derived
            // type, and a subclass is described with its own members rather than this base's.
            _type = GetType();
        }

        public virtual AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(_type);
        }
        public virtual string GetClassName()
        {
            return TypeDescriptor.GetClassName(_type);
        }
        public virtual string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(_type);
        }
        public virtual TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(_type);
        }
        public virtual EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(_type);
        }
        public virtual PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(_type);
        }
        public virtual object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(_type, editorBaseType);
        }
        public virtual EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(_type, attributes);
        }
        public virtual EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(_type);
        }
        public virtual PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(_type, attributes);
        }
        public virtual PropertyDescriptorCollection GetProperties()
        {
            return TypeDescriptor.GetProperties(_type);
        }
        public virtual object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }
    }
}
