#!/usr/bin/env bash
# transactions-fix.sh: prepares a copy of Mono 6.8's System.Transactions.dll in which disposing a
# Transaction no longer rolls it back and TransactionInterop.GetExportCookie promotes the transaction
# (see below) and a handler of TransactionCompleted added to any copy of a transaction is called when it
# ends, and prints its folder, to be put first on MONO_PATH.
#
# Why: in Mono's System.Transactions, Transaction.Dispose() rolls back a transaction that is still
# active. SqlClient keeps a clone of the transaction a connection is enlisted in and disposes that
# clone while it commits (its promotable single-phase commit), so every TransactionScope that a
# SqlConnection enlists in (LINQ to SQL enlists its connection itself) fails at its end with
# TransactionAbortedException / ObjectDisposedException 'SqlDelegatedTransaction', after the commit has
# already reached the server (mono/mono#16440). On .NET Framework, Dispose only frees the object;
# TransactionScope rolls back an incomplete scope itself (Mono's does too), so this copy does the same.
#
# Also: Mono keeps TransactionCompleted handlers on the one Transaction object they were added to, and
# calls only the original's; SqlClient adds its handler to its own copy (Clone), so a connection that
# joined a promoted transaction never went back to the pool: one connection held a scope, until the
# pool and PostgreSQL ran out. In this copy the handlers are kept on the TransactionInformation that a
# transaction and its copies share, and called from there when the transaction ends.
#
# Also: Mono's Transaction.TransactionInformation throws once the current scope is complete, which
# .NET's doesn't; SqlClient reads it while a connection closes after scope.Complete().
#
# What: the system's System.Transactions.dll (same name, version and public key; Mono doesn't check
# strong-name signatures) through monodis, with Transaction.Dispose's body left as `ret`, back through
# ilasm. Mono looks in MONO_PATH before the GAC. Idempotent: rebuilds only when the system assembly or
# this script change.
#
# Usage: export MONO_PATH=$(tools/transactions-fix.sh)   (folder: obj/transactions-fix in the repo)
set -euo pipefail

repo=$(cd "$(dirname "$0")/.." && pwd)
dir=${TRANSACTIONS_FIX_DIR:-$repo/obj/transactions-fix}
dll=/usr/lib/mono/4.5/System.Transactions.dll

for tool in monodis ilasm python3; do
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
python3 - "$tmp/tx.il" <<'PY'
import re, sys
path = sys.argv[1]
il = open(path).read()
# Transaction::Dispose: everything between its maxstack and its end becomes a plain return.
body = re.compile(r"(instance default void Dispose \(\)  cil managed \n    \{\n(?:[^\n]*\n)*?\t\.maxstack 8\n)(?:[^\n]*\n)*?(    \} // end of method Transaction::Dispose)")
il, n = body.subn(r"\1\tIL_0000:  ret \n\2", il)
if n != 1:
    sys.exit("transactions-fix: Transaction::Dispose not found in the disassembly")
# TransactionInterop::GetExportCookie (Mono: NotImplementedException): a second connection that enlists in a
# transaction which a first one already holds asks for it; as MSDTC would, the first connection's
# transaction is promoted, and its token (stubs/SqlServer names the transaction by it) is the cookie.
body = re.compile(r"(default unsigned int8\[\] GetExportCookie \(class System.Transactions.Transaction transaction, unsigned int8\[\] whereabouts\)  cil managed \n    \{\n(?:[^\n]*\n)*?\t\.maxstack 8\n)(?:[^\n]*\n)*?(    \} // end of method TransactionInterop::GetExportCookie)")
il, n = body.subn(r"\1\tIL_0000:  ldarg.0 \n\tIL_0001:  callvirt instance class System.Transactions.IPromotableSinglePhaseNotification class System.Transactions.Transaction::get_Pspe() \n\tIL_0006:  callvirt instance unsigned int8[] class System.Transactions.ITransactionPromoter::Promote() \n\tIL_000b:  ret \n\2", il)
if n != 1:
    sys.exit("transactions-fix: TransactionInterop::GetExportCookie not found in the disassembly")
# TransactionCompleted: its handlers live in a field added to TransactionInformation (shared by copies).
handler = "class System.Transactions.TransactionCompletedEventHandler"
field = handler + " System.Transactions.TransactionInformation::completed"
info = "ldfld class System.Transactions.TransactionInformation System.Transactions.Transaction::info"
head = "  .class public auto ansi beforefieldinit TransactionInformation\n  \textends [mscorlib]System.Object\n  {\n"
if il.count(head) != 1:
    sys.exit("transactions-fix: TransactionInformation not found in the disassembly")
il = il.replace(head, head + "    .field  assembly  " + handler + " completed\n")
def method(name, code):
    global il
    body = re.compile(r"(instance default void " + name + r" \([^\n]*\)  cil managed \n    \{\n(?:[^\n]*\n)*?\t\.maxstack \d+\n)(?:[^\n]*\n)*?(    \} // end of method Transaction::" + name + r")")
    il, n = body.subn(lambda m: m.group(1) + code + m.group(2), il)
    if n != 1:
        sys.exit("transactions-fix: Transaction::" + name + " not found in the disassembly")
for name, op in (("add_TransactionCompleted", "Combine"), ("remove_TransactionCompleted", "Remove")):
    method(name, "\tldarg.0 \n\t" + info + "\n\tdup \n\tldfld " + field + "\n\tldarg.1 \n"
           "\tcall class [mscorlib]System.Delegate class [mscorlib]System.Delegate::" + op +
           "(class [mscorlib]System.Delegate, class [mscorlib]System.Delegate)\n"
           "\tcastclass System.Transactions.TransactionCompletedEventHandler\n\tstfld " + field + "\n\tret \n")
method("FireCompleted", "\tldarg.0 \n\t" + info + "\n\tldfld " + field + "\n\tbrfalse END\n"
       "\tldarg.0 \n\t" + info + "\n\tldfld " + field + "\n\tldarg.0 \n\tldarg.0 \n"
       "\tnewobj instance void class System.Transactions.TransactionEventArgs::'.ctor'(class System.Transactions.Transaction)\n"
       "\tcallvirt instance void class System.Transactions.TransactionCompletedEventHandler::Invoke(object, class System.Transactions.TransactionEventArgs)\n"
       "END:\tret \n")
# Transaction::get_TransactionInformation: no check that the current scope is incomplete (.NET has none;
# SqlClient reads the status while a connection closes after scope.Complete(), and Mono threw there).
check = "\tIL_0000:  call void class System.Transactions.Transaction::EnsureIncompleteCurrentScope()\n\tIL_0005:  ldarg.0 \n\tIL_0006:  ldfld class System.Transactions.TransactionInformation System.Transactions.Transaction::info\n"
if il.count(check) != 1:
    sys.exit("transactions-fix: Transaction::get_TransactionInformation not found in the disassembly")
il = il.replace(check, "\tIL_0005:  ldarg.0 \n\tIL_0006:  ldfld class System.Transactions.TransactionInformation System.Transactions.Transaction::info\n")
# monodis writes declarative security that ilasm can't read back; Mono ignores it.
il = re.sub(r"^\s*\.permissionset .*\n", "", il, flags=re.M)
open(path, "w").write(il)
PY
ilasm -dll -quiet -output:"$tmp/System.Transactions.dll" "$tmp/tx.il" >/dev/null
mkdir -p "$dir"
cp "$tmp/System.Transactions.dll" "$dir/"
echo "$stamp" > "$dir/stamp"
echo "$dir"
