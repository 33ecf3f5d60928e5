/*
 * Four table states numbered 0 to 3; Open is the default value.
 */
namespace GarriRo.Domain.Enums;
public enum TableStatus { Open, Closed, Breaking, FinalTable }
