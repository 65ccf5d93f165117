#!/bin/sh
# End-to-end checks of the program's two jobs through bin/Program.exe as built.
cd "$(dirname "$0")/.." && export PATH="$PWD/stubs:$PATH"
pass=0 fail=0
check() { if eval "$2"; then pass=$((pass + 1)); else echo "FAIL: $1"; fail=$((fail + 1)); fi; }
out=$(echo | mono bin/Program.exe)
check status 'echo "$out" | grep -qx "Volume /"'
copy=$(mktemp -d) && cp bin/Program.exe "$copy" && chmod -R a+rX "$copy"
out=$(cd "$copy" && runuser -u nobody -- mono Program.exe --version 2>&1)
check elevation 'echo "$out" | grep -q "^Mono JIT" && ! echo "$out" | grep -q Volume'
echo "$pass passed, $fail failed"
[ "$fail" = 0 ]
