/*
 * Lists the three SHA-2 digest sizes a caller can choose for hashing.
 */
namespace Cysaren.DataModel.Utils.Enums
{
    public enum HashFunction
    {
      SHA256,
      SHA384,
      SHA512
    }
}
