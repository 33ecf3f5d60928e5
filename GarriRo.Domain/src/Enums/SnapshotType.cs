/*
 * Nine snapshot triggers, numbered 0 to 8 in declared order.
 */
namespace GarriRo.Domain.Enums;
public enum SnapshotType { RoundStart, RoundEnd, AutoSave, Critical, AppClose, Manual, LateRegistration, Export, Finalize }
