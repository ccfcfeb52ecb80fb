/*
 * Declares an empty AppleReceiptParser type that has no members or behavior.
 */
using UnityEngine.Purchasing.Security;

namespace UnityEngine.Purchasing.Security {
    public class AppleReceiptParser {
    }
}
