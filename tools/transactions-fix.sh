#!/usr/bin/env bash
# transactions-fix.sh: prepares a copy of Mono 6.8's System.Transactions.dll in which disposing a
# Transaction no longer rolls it back, and prints its folder, to be put first on MONO_PATH.
#
# Why: in Mono's System.Transactions, Transaction.Dispose() rolls back a transaction that is still
# active. SqlClient keeps a clone of the transaction a connection is enlisted in and disposes that
# clone while it commits (its promotable single-phase commit), so every TransactionScope that a
# SqlConnection enlists in (LINQ to SQL enlists its connection itself) fails at its end with
# TransactionAbortedException / ObjectDisposedException 'SqlDelegatedTransaction', after the commit has
# already reached the server (mono/mono#16440). On .NET Framework, Dispose only frees the object;
# TransactionScope rolls back an incomplete scope itself (Mono's does too), so this copy does the same.
# Also: Mono takes one promotable single-phase enlistment a transaction, so a second connection in a
# scope (two DataContexts, or a setting read during a save) makes SqlClient ask for a distributed
# transaction coordinator, which Mono doesn't have (TransactionInterop.GetExportCookie is not
# implemented). In this copy a second one is begun at once and joins as a volatile enlistment, committed
# or rolled back (single phase) with the first: as a coordinator would, less its two-phase guarantee.
#
# What: the system's System.Transactions.dll (same name, version and public key; Mono doesn't check
# strong-name signatures) through monodis, with Transaction.Dispose's body left as `ret` and
# EnlistPromotableSinglePhase's refusal replaced by that enlistment (a class compiled with mcs and
# appended), back through ilasm. Mono looks in MONO_PATH before the GAC. Idempotent: rebuilds only when the system assembly or
# this script change.
#
# Usage: export MONO_PATH=$(tools/transactions-fix.sh)   (folder: obj/transactions-fix in the repo)
set -euo pipefail

repo=$(cd "$(dirname "$0")/.." && pwd)
dir=${TRANSACTIONS_FIX_DIR:-$repo/obj/transactions-fix}
dll=/usr/lib/mono/4.5/System.Transactions.dll

for tool in monodis ilasm mcs python3; do
  command -v "$tool" >/dev/null || { echo "transactions-fix: $tool is missing (apt-get install mono-complete)" >&2; exit 1; }
done

stamp=$(cat "$dll" "$0" | sha256sum | cut -d' ' -f1)
if [ -f "$dir/stamp" ] && [ "$(cat "$dir/stamp")" = "$stamp" ] && [ -f "$dir/System.Transactions.dll" ]; then
  echo "$dir"
  exit 0
fi

tmp=$(mktemp -d)
trap 'rm -rf "$tmp"' EXIT
monodis --output="$tmp/tx.il" "$dll"
cat > "$tmp/volatile.cs" <<'CS'
// A second promotable single-phase enlistment of a transaction, joined as a volatile one (see transactions-fix.sh).
namespace System.Transactions
{
	internal sealed class PromotableAsVolatile : IEnlistmentNotification
	{
		readonly IPromotableSinglePhaseNotification notification;

		public PromotableAsVolatile (IPromotableSinglePhaseNotification notification)
		{
			this.notification = notification;
		}

		static SinglePhaseEnlistment NewEnlistment ()
		{
			return (SinglePhaseEnlistment) Activator.CreateInstance (typeof (SinglePhaseEnlistment), true);
		}

		public void Prepare (PreparingEnlistment preparingEnlistment) { preparingEnlistment.Prepared (); }
		public void Commit (Enlistment enlistment) { notification.SinglePhaseCommit (NewEnlistment ()); enlistment.Done (); }
		public void Rollback (Enlistment enlistment) { notification.Rollback (NewEnlistment ()); enlistment.Done (); }
		public void InDoubt (Enlistment enlistment) { enlistment.Done (); }
	}
}
CS
mcs -nologo -t:library -r:System.Transactions -out:"$tmp/volatile.dll" "$tmp/volatile.cs" >/dev/null
monodis --output="$tmp/volatile.il" "$tmp/volatile.dll"
sed -n '/^\.namespace /,$p' "$tmp/volatile.il" | sed 's/\[System\.Transactions\]//g' >> "$tmp/tx.il"
python3 - "$tmp/tx.il" <<'PY'
import re, sys
path = sys.argv[1]
il = open(path).read()
# Transaction::Dispose: everything between its maxstack and its end becomes a plain return.
body = re.compile(r"(instance default void Dispose \(\)  cil managed \n    \{\n(?:[^\n]*\n)*?\t\.maxstack 8\n)(?:[^\n]*\n)*?(    \} // end of method Transaction::Dispose)")
il, n = body.subn(r"\1\tIL_0000:  ret \n\2", il)
if n != 1:
    sys.exit("transactions-fix: Transaction::Dispose not found in the disassembly")
# EnlistPromotableSinglePhase: where it answered false (one is enlisted already), the new one is begun
# and enlisted as a volatile PromotableAsVolatile, and it answers true.
refuse = "\tIL_0021:  ldc.i4.0 \n\tIL_0022:  ret \n"
if il.count(refuse) != 1 or "EnlistPromotableSinglePhase (class System.Transactions.IPromotableSinglePhaseNotification promotableSinglePhaseNotification)  cil managed" not in il:
    sys.exit("transactions-fix: EnlistPromotableSinglePhase's refusal not found in the disassembly")
il = il.replace(refuse, "\tIL_0021:  ldarg.1 \n"
    "\tcallvirt instance void class System.Transactions.IPromotableSinglePhaseNotification::Initialize()\n"
    "\tldarg.0 \n\tldarg.1 \n"
    "\tnewobj instance void class System.Transactions.PromotableAsVolatile::'.ctor'(class System.Transactions.IPromotableSinglePhaseNotification)\n"
    "\tldc.i4.0 \n"
    "\tcall instance class System.Transactions.Enlistment class System.Transactions.Transaction::EnlistVolatileInternal(class System.Transactions.IEnlistmentNotification, valuetype System.Transactions.EnlistmentOptions)\n"
    "\tpop \n\tldc.i4.1 \n\tret \n")
# monodis writes declarative security that ilasm can't read back; Mono ignores it.
il = re.sub(r"^\s*\.permissionset .*\n", "", il, flags=re.M)
open(path, "w").write(il)
PY
ilasm -dll -quiet -output:"$tmp/System.Transactions.dll" "$tmp/tx.il" >/dev/null
mkdir -p "$dir"
cp "$tmp/System.Transactions.dll" "$dir/"
echo "$stamp" > "$dir/stamp"
echo "$dir"
