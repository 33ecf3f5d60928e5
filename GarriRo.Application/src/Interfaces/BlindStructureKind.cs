/*
 * Kinds a blind structure can be classed as; Unknown is the zero default.
 */
namespace GarriRo.Application.Interfaces;

public enum BlindStructureKind
{
    Unknown,
    Hyper,
    Turbo,
    Standard,
    DeepStack
}
