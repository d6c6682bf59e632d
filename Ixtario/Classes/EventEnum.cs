/*
 * Assigns a numeric code to each event kind, in groups of complex, controller, device,
 * access-point, zone and user events. Each group opens with a base member. Starting at 4000, every
 * code is the previous one plus 10, so the chain runs up to 4630 and None stays apart at 0.
 */
namespace Ixtario.Classes
{
    public enum EventEnum
    {
        // Комплексные
        Event = 4000,
        /// <summary>
        /// EvLocation is 4010. Each member is defined from the one before it, so adding or removing
        /// a member in the chain shifts every later code by 10.
        /// </summary>
        EvLocation = Event + 10,

        // Контроллер
        EvCon = EvLocation + 10,
        /// <summary>
        /// The controller group runs from EvCon at 4020 to EvConCommOff at 4080.
        /// </summary>
        EvChannelFault = EvCon + 10,
        EvChannelNorm = EvChannelFault + 10,
        EvConCommOn = EvChannelNorm + 10,
        EvConThreedOff = EvConCommOn + 10,
        EvConThreedOn = EvConThreedOff + 10,
        EvConCommOff = EvConThreedOn + 10,

        // Устройство
        EvDev = EvConCommOff + 10,

        /// <summary>
        /// The device group spans 4090 (EvDev) to 4310 (EvDevProgrammed). For example, EvDevFault
        /// is the tenth member after EvDev, so it is 4090 + 10 × 10 = 4190.
        /// </summary>
        EvPowerOn = EvDev + 10,
        EvBatteryOn = EvPowerOn + 10,
        EvDevNorm = EvBatteryOn + 10,
        EvTaskforceCall = EvDevNorm + 10,
        EvBatteryOff = EvTaskforceCall + 10,
        EvTaskforceControl = EvBatteryOff + 10,
        EvBoxClosed = EvTaskforceControl + 10,
        EvBoxOpened = EvBoxClosed + 10,
        EvDevReset = EvBoxOpened + 10,
        EvDevFault = EvDevReset + 10,
        EvPowerOff = EvDevFault + 10,
        EvDevOffLine = EvPowerOff + 10,
        EvDevUnprogrammed = EvDevOffLine + 10,
        EvDevStubReset = EvDevUnprogrammed + 10,
        EvDevOnLine = EvDevStubReset + 10,
        EvDevBadProgramming = EvDevOnLine + 10,
        EvBatteryFail = EvDevBadProgramming + 10,
        EvDevProgramming = EvBatteryFail + 10,
        EvLineState = EvDevProgramming + 10,
        EvFunctionState = EvLineState + 10,
        EvDevStart = EvFunctionState + 10,
        EvDevProgrammed = EvDevStart + 10,

        // Точка доступа
        EventAccess = EvDevProgrammed + 10,

        /// <summary>
        /// The access-point group runs from EventAccess at 4320 to EvAccessAlarm at 4420.
        /// </summary>
        EvPassEntry = EventAccess + 10,
        EvPassIn = EvPassEntry + 10,
        EvPassOut = EvPassIn + 10,
        EvAccessBlock = EvPassOut + 10,
        EvAccessFault = EvAccessBlock + 10,
        EvAccessNorm = EvAccessFault + 10,
        EvAccessControl = EvAccessNorm + 10,
        EvPass = EvAccessControl + 10,
        EvAccessFree = EvPass + 10,
        EvAccessAlarm = EvAccessFree + 10,

        // Зона
        EvStub = EvAccessAlarm + 10,

        /// <summary>
        /// The zone group runs from EvStub at 4430 to EvStubAlarm at 4620. EvFire is the ninth
        /// member after EvStub, so it is 4430 + 90 = 4520.
        /// </summary>
        EvRelayOn = EvStub + 10,
        EvAttention = EvRelayOn + 10,
        EvRelayOff = EvAttention + 10,
        EvParametrCritical = EvRelayOff + 10,
        EvSensorFault = EvParametrCritical + 10,
        EvStubFault = EvSensorFault + 10,
        EvSensorNorm = EvStubFault + 10,
        EvParametrNormal = EvSensorNorm + 10,
        EvFire = EvParametrNormal + 10,
        EvStubOnBadKey = EvFire + 10,
        EvStubOnInept = EvStubOnBadKey + 10,
        EvStubOn = EvStubOnInept + 10,
        EvStubOnForce = EvStubOn + 10,
        EvStubOffBadKey = EvStubOnForce + 10,
        EvStubOffInept = EvStubOffBadKey + 10,
        EvStubOffForce = EvStubOffInept + 10,
        EvStubOff = EvStubOffForce + 10,
        EvSensorTrigged = EvStubOff + 10,
        EvStubAlarm = EvSensorTrigged + 10,

        // Пользовательское
        EvUser = EvStubAlarm + 10,

        /// <summary>
        /// None is set to 0, outside the 4000-based chain, so it matches no other member and is
        /// also the enum's default value.
        /// </summary>
        None = 0,
    }
}
