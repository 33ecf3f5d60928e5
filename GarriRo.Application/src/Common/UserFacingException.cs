/*
 * Exception that carries a localization key and its format arguments, and also uses the key as
 * Message. A null arguments array becomes empty.
 */
using System;

namespace GarriRo.Application.Common;

public class UserFacingException : InvalidOperationException
{
    public string LocalizationKey { get; }
    public object[] Arguments { get; }

    public UserFacingException(string localizationKey, params object[] arguments)
        : this(null, localizationKey, arguments)
    {
    }

    public UserFacingException(Exception? innerException, string localizationKey, params object[] arguments)
        : base(localizationKey, innerException)
    {
        LocalizationKey = localizationKey;
        Arguments = arguments ?? [];
    }
}
