/*
 * Wraps a string in three layers: MD5Util.AddMD5Profix, then Base64Util.Encrypt, then AddMD5Profix
 * again. DecryptString removes the layers in reverse order.
 */
using System;
using System.Security.Cryptography;

/// <summary>
/// 实现加密与解密
/// </summary>
public class EncryptUtil
{
    /// <summary>
    /// 加密
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string EncryptString(string input)
    {
        //MD5 + BASE64 + MD5
        return MD5Util.AddMD5Profix(Base64Util.Encrypt(MD5Util.AddMD5Profix(input)));
    }

    /// <summary>
    /// 解密
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public static string DecryptString(string input, bool throwException)
    {
        //MD5 + BASE64 + MD5
        string result = string.Empty;
        try
        {
            result = input;
            // Input that fails ValidateValue and any exception from the unwrapping steps both
            // reach the catch. The catch rethrows with the original stack when throwException is
            // true and otherwise returns an empty string.
            if (MD5Util.ValidateValue(result))
            {
                return MD5Util.RemoveMD5Profix(Base64Util.Decrypt(MD5Util.RemoveMD5Profix(result)));
            }
            else
            {
                throw new Exception("字符串无法转换成功！");
            }
        }
        catch
        {
            //如果这里不抛出异常就可能是：字符串无法转换成功！
            if (throwException)
            {
                throw;
            }
            return string.Empty;
        }
    }
}
