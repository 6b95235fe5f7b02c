/*
 * Reports whether access was authorized, whether a EULA is required, and any failure errors.
 */
using System.Collections.Generic;
using Seldetro.Core.Models.Errors;

namespace Seldetro.Core.Models.System.Login
{
    public class AuthorizedModel
    {
        public bool Authorized { get; set; }
        public bool IsEulaRequired { get; set; }
        public List<ErrorModel> Failures { get; set; }
    }
}
