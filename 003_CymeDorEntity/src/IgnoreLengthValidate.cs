namespace CymeDor.Entity
{
    using System;

    /// <summary>
    /// 属性上添加该特性后，将会忽略长度验证
    /// </summary>
    public sealed class IgnoreLengthValidate : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the IgnoreLengthValidate class
        /// </summary>
        public IgnoreLengthValidate() 
        {
        }
    }
}
