/*
 * Rebuilds text by XOR-ing each character with the low 16 bits of an int key.
 */
using System;
using System.Reflection;
using System.Text;

internal class StringCipher
{
    public static string DecryptString(String text, int key)
    {
        // Returns null unless the caller is in this same assembly, as compared by full name.
        if (Assembly.GetExecutingAssembly().FullName == Assembly.GetCallingAssembly().FullName)
        {
            StringBuilder builder = new StringBuilder();
            for (int index = 0; index < text.Length; index++)
            {
                char current = text[index];
                builder.Append((char)(current ^ key));
            }
            return builder.ToString();
        }
        return null;
    }
}
