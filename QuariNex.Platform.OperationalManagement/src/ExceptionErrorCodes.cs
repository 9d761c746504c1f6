/*
 * Error codes grouped by layer: each layer's block starts at a multiple of 16777216 (0x01000000)
 * with a NoError value followed by consecutive codes. Dividing a code by 16777216 gives its block,
 * e.g. 50331657 / 16777216 = 3, the business block.
 */
namespace QuariNex.Platform.OperationalManagement
{
    public enum ExceptionErrorCodes
    {
        #region Common Layer

        /// <summary>
        /// Zero, the enum's default value, so an unset error code reads as ApplicationNoError.
        /// </summary>
        ApplicationNoError = 0,

        #endregion

        #region General

        GeneralNoError = 16777216,
        GeneralXmlParserError = 16777217,
        GeneralSerializationError = 16777218,
        GeneralEmailServiceNotActive = 16777219,

        #endregion

        #region Data Access Layer

        #region Data Access Layer Errors

        ResourceNoError = 33554432,
        ResourceAdoException = 33554433,
        ResourceConcurrency = 33554434,
        ResourceDataTooLong = 33554435,
        ResourceDataNHibernate = 33554436,

        #endregion

        #region Data Access Layer Fatal Errors

        /// <summary>
        /// Fatal codes take the last value of their block: 50331647 is 0x02FFFFFF, one below
        /// BusinessNoError at 0x03000000, so regular data access codes must stay below it.
        /// </summary>
        ResourceFatalError = 50331647,

        #endregion

        #endregion

        #region Bussiness Layer

        #region Bussiness Layer Errors

        BusinessNoError = 50331648,
        BusinessSessionExists = 50331649,
        BusinessSessionNotFound = 50331650,
        BusinessSessionExpired = 50331651,
        BusinessSchedulerNotFound = 50331652,
        BusinessSecurityManagerNotFound = 50331653,
        BusinessUserAuthenicationNotFound = 50331654,
        BusinessUserAuthenicationNoGroupId = 50331655,
        BusinessUserAuthenicationUserNotCreated = 50331656,
        BusinessUserAuthenticationWrongPassword = 50331657,
        BusinessUserAuthenticationUserNotFound = 50331658,
        BusinessUserAuthenicationNotAllowed = 50331659,
        BusinessUserAuthenticationNoPassword = 50331660,

        #endregion

        #region Bussiness Layer Fatal Errors

        /// <summary>
        /// Likewise 0x03FFFFFF, directly below ServiceNoError at 0x04000000.
        /// </summary>
        BusinessFatalError = 67108863,

        #endregion

        #endregion

        #region Service Layer

        #region Service Layer Errors

        ServiceNoError = 67108864,
        ServiceCommunicationError = 67108865,
        ServiceEndpointNotFound = 67108866,
        ServiceUnknownFault = 67108867,

        #endregion

        #endregion

        #region Presentation Layer

        #region Presentation Layer Errors

        /// <summary>
        /// Starts the 0x05000000 block.
        /// </summary>
        PresentationNoError = 83886080,

        #endregion

        #endregion
    }
}
