#!/usr/bin/env bash
# Starts D03 with the stand-in for its calibration board (stubs/): builds the program and the
# serial shim, puts stubs/board/board.py behind socat on the pseudo-terminal $D03_COM
# (default /tmp/d03-com), points the program's COM setting (MainCalSet.ini) at it and runs
# the program under Mono with the shim (under xvfb-run when there is no display).
# Arguments go to the board stand-in, e.g. --modules 1-3 --blank 4 --env /tmp/d03-env.txt
set -euo pipefail
cd "$(dirname "$0")/.."
COM=${D03_COM:-/tmp/d03-com}
OUT=src/bin/Debug/net48

dotnet build src/D03.csproj -v q -nologo
gcc -shared -fPIC -o "$OUT/shim.so" stubs/serial/shim.c -ldl
[ -f /tmp/d03-env.txt ] || printf 'P=0\nT=25\n' > /tmp/d03-env.txt

socat pty,raw,echo=0,link="$COM" EXEC:"python3 $PWD/stubs/board/board.py $*" &
SOCAT=$!
trap 'kill $SOCAT 2>/dev/null' EXIT
while [ ! -e "$COM" ]; do sleep 0.1; done

INI="$OUT/MainCalSet.ini"
if grep -q '^串口=' "$INI" 2>/dev/null; then
    sed -i "s|^串口=.*|串口=$COM|" "$INI"
else
    printf '[校准板]\n串口=%s\n' "$COM" >> "$INI"
fi

RUN=""
[ -n "${DISPLAY:-}" ] || RUN="xvfb-run -a"
LD_PRELOAD="$PWD/$OUT/shim.so" $RUN mono "$OUT/D03.exe"
