// Stand-in for the Polymer ad SDK constants (namespace Polymer.UPConstant).
namespace Polymer.UPConstant
{
    public enum UPAccessPrivacyInfoStatusEnum
    {
        UPAccessPrivacyInfoStatusUnkown,
        UPAccessPrivacyInfoStatusAccepted,
        UPAccessPrivacyInfoStatusDefined,
        UPAccessPrivacyInfoStatusFailed,
        // test1.cs's name for the unknown state.
        UPAccessPrivacyInfoStatusUndefined = UPAccessPrivacyInfoStatusUnkown
    }
}
