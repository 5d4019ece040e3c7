#!/usr/bin/env bash
# Builds the program, then runs it as a user does and checks the table it writes.
set -e
src=$(cd "$(dirname "$0")/../src" && pwd)
dotnet build "$src"
run() { dotnet run --no-build --project "$src" -- "$@"; }
tmp=$(mktemp -d); trap 'rm -rf "$tmp"' EXIT
mkdir "$tmp/out" "$tmp/cwd"
file=CultureTable.CultureInfoMap.cpp

# 1. A folder is given and a longer old table stands there: it is overwritten whole.
head -c 1000000 /dev/zero | tr '\0' x > "$tmp/out/$file"
run "$tmp/out" > "$tmp/console.txt"
[ "$(head -c 2 "$tmp/out/$file" | od -An -tx1 | tr -d ' ')" = fffe ]
iconv -f UTF-16 -t UTF-8 "$tmp/out/$file" > "$tmp/table.txt"
grep -qxF 'const CultureInfo *CultureTable::GetCultureInfoMap(int &refCount)' "$tmp/table.txt"
grep -qxF $'\t\tCultureInfo(1033, "en-US", L"English (United States)"),' "$tmp/table.txt"
grep -B1 -xF $'\t};' "$tmp/table.txt" | head -1 | grep -qx $'\t\tCultureInfo(.*")'
[ "$(tail -n 1 "$tmp/table.txt")" = "}" ]
grep $'^\t\tCultureInfo(' "$tmp/table.txt" > "$tmp/entries.txt"
cmp "$tmp/entries.txt" "$tmp/console.txt"

# 2. No folder is given: the table is written in the current folder.
(cd "$tmp/cwd" && run > /dev/null)
[ -s "$tmp/cwd/$file" ]
echo "2 passed, 0 failed"
