namespace CymeDor.Entity
{
    using System;

    /// <summary>
    /// 业务自定义异常
    /// </summary>
    public class BusinessException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the BusinessException class
        /// </summary>
        /// <param name="message">异常消息</param>
        public BusinessException(string message)
            : base(message)
        {
        }
    }

    /// <summary>
    ///  用相应的key来抛该异常
    /// </summary>
    public class BusinessKeyException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the BusinessKeyException class
        /// 比如“井名不能为空”  是一个 key
        /// </summary>
        /// <param name="message">消息KEY</param>
        public BusinessKeyException(string message)
            : base(message)
        {
        }
    }
}
