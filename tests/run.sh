#!/usr/bin/env bash
# Builds the launcher and the stand-in, then runs the launcher for each job under its own Xvfb.
set -u
root=$(cd "$(dirname "$0")/.." && pwd)
for p in src stubs; do dotnet build "$root/$p" -v q || exit 1; done
W=$(mktemp -d) && cd "$W"
Xvfb -displayfd 3 -nolisten tcp 3>"$W/display" 2>/dev/null & X=$!
trap 'kill $X; rm -rf "$W"' EXIT
timeout 10 bash -c "until [ -s '$W/display' ]; do sleep 0.2; done" || exit 1
export DISPLAY=:$(cat "$W/display")
passed=0 failed=0
# start [CORE]: lays out a fresh folder with the launcher, and CORE under the core's file name, and
# starts the launcher from another folder.
start() {
  D=$(mktemp -d "$W/app.XXXX"); cp "$root/bin/Launcher.exe" "$D/"
  [ $# = 0 ] || cp "$1" "$D/CriaTankFlashLauncher.Core.exe"
  mono "$D/Launcher.exe" & L=$!
}
ends() { timeout 20 tail --pid="$L" -f /dev/null; }
# error_box: the box with the program's title shows, nothing else started, and OK ends the launcher.
error_box() {
  box=$(timeout 30 xdotool search --sync --limit 1 --name '^CriaTank Flash Launcher$') &&
    [ -z "$(pgrep -P "$L")" ] && xdotool key --window "$box" Return 2>/dev/null && ends
}
check() { if "$@"; then passed=$((passed + 1)); echo "ok - $1"; else failed=$((failed + 1)); echo "FAIL - $1"; kill $L 2>/dev/null; fi; }

core_runs_in_launcher_folder() {
  start "$root/bin/CriaTankFlashLauncher.Core.exe"
  timeout 30 xdotool search --sync --name "^$D/?\$" >/dev/null && kill -0 "$L" &&
    kill "$(pgrep -P "$L")" && ends
}
no_core_shows_error() { start; error_box; }
unstartable_core_shows_error() { start "$root/src/Program.cs"; error_box; }

check core_runs_in_launcher_folder
check no_core_shows_error
check unstartable_core_shows_error
echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
