/*
 * Four ticket states valued 0 to 3; Pending is 0 and the default.
 */
namespace GarriRo.Domain.Enums;
public enum TicketStatus { Pending, Used, Expired, Cancelled }
