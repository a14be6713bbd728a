#!/usr/bin/env bash
# Runs the built program against the printer stand-in in a temporary folder and checks both jobs.
top=$(cd "$(dirname "$0")/.." && pwd)
work=$(mktemp -d)
trap 'rm -rf "$work"' EXIT
cd "$work" || exit 1
# run PAUSE ANSWER...: one run of the program, the stand-in waiting PAUSE seconds after each answer.
run() {
  rm -f COM1 out.txt
  PRINTER_PAUSE=$1 python3 "$top/stubs/printer.py" "${@:2}" >printer.log &
  printer=$!
  for i in $(seq 50); do [ -e COM1 ] && break; sleep 0.1; done
  dotnet "$top/src/bin/Debug/net10.0/Program.dll" >console.log
  kill $printer
}
passed=0 failed=0
check() {
  if "${@:2}"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}
run 0 "Card 7 ready" "Card 7 printed"
check "the printer received Print" grep -qx Print printer.log
check "the console shows each answer line" [ "$(cat console.log)" = $'Card 7 ready\nCard 7 printed' ]
check "out.txt holds both lines joined" [ "$(cat out.txt)" = "Card 7 readyCard 7 printed" ]
run 0.3 "Card 8 ready" "Printing" "Card 8 printed"
check "a line sent after the 500 ms pause is still saved" [ "$(cat out.txt)" = "Card 8 readyPrintingCard 8 printed" ]
echo "$passed passed, $failed failed"
[ "$failed" -eq 0 ]
