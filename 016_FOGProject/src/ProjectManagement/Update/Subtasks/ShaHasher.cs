using System;
using System.Security.Cryptography;
using System.Text;

namespace FOG.Project.ProjectManagement.Update.Subtasks
{
    /// <summary>
    /// SHA-1 hash of a text, given as Base64.
    /// </summary>
    public class ShaHasher
    {
        public string GetSHA1HashData(string data)
        {
            using (var sha1 = SHA1.Create())
            {
                return Convert.ToBase64String(sha1.ComputeHash(Encoding.UTF8.GetBytes(data)));
            }
        }
    }
}
