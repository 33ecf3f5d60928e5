/*
 * Four display setups, valued 0 to 3 in declared order.
 */
namespace GarriRo.Domain.Enums;
public enum DisplayMode { SingleLaptop, DualScreen, Projector, StreamingOBS }
