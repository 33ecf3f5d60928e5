/*
 * Internal is 0 and the default value; External is 1.
 */
namespace GarriRo.Domain.Enums;

public enum SatelliteType { Internal, External }
