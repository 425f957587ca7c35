using CymeDor.Common;
using CymeDor.DataAccess;
using CymeDor.Entity;
using CymeDor.Entity.Common;
using System.Reflection;

namespace CymeDor.Services
{
    /// <summary>
    /// 中心库数据规则服务
    /// </summary>
    public class CenterFiledRuleService
    {
        // The platform sends dataType as a bare int that no code here names. It is read as 0 text
        // (no format check), 1 number, 2 date.

        /// <summary>
        /// 数据类型：数值
        /// </summary>
        private const int NumberDataType = 1;

        /// <summary>
        /// 数据类型：日期
        /// </summary>
        private const int DateDataType = 2;

        /// <summary>
        /// 按中心平台下发的字段规则验证单井明细：必填、长度、数值、日期
        /// </summary>
        /// <remarks>规则的字段名对应明细的同名属性（不区分大小写），没有对应属性的规则忽略；
        /// 标记IgnoreLengthValidate的属性不验证长度</remarks>
        /// <param name="detail">单井明细</param>
        /// <returns>第一个未通过的规则的消息Key和参数（字段名，长度规则另加长度）</returns>
        public FiledValidateResp FiledValidate(ClientSingleWellDetail detail)
        {
            foreach (var rule in CenterFiledRuleDA.QueryData(new QF_CenterFiledRule()))
            {
                var property = typeof(ClientSingleWellDetail).GetProperty(rule.FieldName ?? string.Empty,
                    BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                if (property == null)
                {
                    continue;
                }
                var value = property.GetValue(detail, null);
                var text = value as string;
                if (value == null || (text != null && string.IsNullOrWhiteSpace(text)))
                {
                    if (rule.Required)
                    {
                        return Fail(ShowMessageKey.SingleWell_DetailFiledRequired, rule.FieldName);
                    }
                    continue;
                }
                // Only text can break the length and format rules; dates, numbers and flags are
                // held in their own types.
                if (text == null)
                {
                    continue;
                }
                var length = ConvertHelper.ToInt(rule.DataLength);
                if (property.GetCustomAttribute<IgnoreLengthValidate>() == null
                    && length > 0 && text.Length > length)
                {
                    return Fail(ShowMessageKey.SingleWell_DetailFiledLength, rule.FieldName, length);
                }
                if (rule.DataType == NumberDataType && ConvertHelper.ToDecimal(text) == null)
                {
                    return Fail(ShowMessageKey.SingleWell_DetailFiledNumber, rule.FieldName);
                }
                if (rule.DataType == DateDataType && ConvertHelper.StringToTime(text) == null)
                {
                    return Fail(ShowMessageKey.SingleWell_DetailFiledDate, rule.FieldName);
                }
            }
            return new FiledValidateResp { IsSuccess = true };
        }

        /// <summary>
        /// 验证未通过的响应
        /// </summary>
        /// <param name="messageKey">消息Key</param>
        /// <param name="args">消息参数</param>
        /// <returns>验证响应</returns>
        private static FiledValidateResp Fail(string messageKey, params object[] args)
        {
            return new FiledValidateResp { IsSuccess = false, MessageKey = messageKey, ExtendMessages = args };
        }
    }
}
