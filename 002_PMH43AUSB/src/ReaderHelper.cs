/*
 * Declares the public class ReaderHelper, which has no members.
 */
namespace PMH43AUSB
{
    public class ReaderHelper
    {
    }
}
