/*
 * String-to-string protection pair: Protect takes clear text, Unprotect takes cipher text.
 */
namespace GarriRo.Application.Interfaces;

public interface ISecretProtector
{
    string Protect(string clearText);
    string Unprotect(string cipherText);
}
