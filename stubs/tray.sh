#!/usr/bin/env bash
# Starts or stops the tray stand-in (stubs/tray) on a serial pseudo-terminal pair made by socat.
#   stubs/tray.sh start [--dir RUN] [--slots N] [--mode tray|rp1] [--port N] [--image FILE.ipx2] [--empty N[,N]]
#   stubs/tray.sh button [--dir RUN]     one press of the tray button
#   stubs/tray.sh detach|attach [--dir RUN]   takes the Rp1 off the sensor's face, puts it back
#   stubs/tray.sh stop [--dir RUN]
# RUN (default: run/ at the top of the repository) gets the link COM<port> (default COM1) to the
# programs' end; start the programs (or tests) with RUN as working folder and
# LD_PRELOAD=stubs/pty/libptymodem.so, so that Mono's SerialPort opens COM<port> there.
here="$(cd "$(dirname "$0")" && pwd)"
action="$1"; shift
run="$here/../run"; slots=4; mode=tray; port=1; image=-; empty=
while [ $# -gt 0 ]; do
    case "$1" in
        --dir) run="$2"; shift 2 ;;
        --slots) slots="$2"; shift 2 ;;
        --mode) mode="$2"; shift 2 ;;
        --port) port="$2"; shift 2 ;;
        --image) image="$(realpath "$2")"; shift 2 ;;
        --empty) empty="$2"; shift 2 ;;
        *) echo "unknown option $1" >&2; exit 2 ;;
    esac
done
mkdir -p "$run" && run="$(cd "$run" && pwd)"

stop() {
    for name in tray socat; do
        if [ -f "$run/$name.pid" ]; then
            kill "$(cat "$run/$name.pid")" 2>/dev/null
            rm -f "$run/$name.pid"
        fi
    done
}

case "$action" in
    start)
        stop
        exe="$here/tray/bin/Debug/net48/Tray.exe"
        [ -f "$exe" ] || dotnet build "$here/tray/Tray.csproj" -nologo -v q >/dev/null || exit 1
        rm -f "$run/COM$port" "$run/tray" "$run/button" "$run/detached"
        socat "pty,raw,echo=0,link=$run/COM$port" "pty,raw,echo=0,link=$run/tray" >"$run/socat.log" 2>&1 &
        echo $! >"$run/socat.pid"
        for i in $(seq 50); do [ -e "$run/tray" ] && [ -e "$run/COM$port" ] && break; sleep 0.1; done
        (cd "$run" && exec mono "$exe" "$run/tray" "$slots" "$mode" "$image" $empty >"$run/tray.log" 2>&1) &
        echo $! >"$run/tray.pid"
        for i in $(seq 100); do grep -q ready "$run/tray.log" && break; sleep 0.1; done
        grep -q ready "$run/tray.log" || { cat "$run/tray.log" >&2; stop; exit 1; }
        [ "$mode" = rp1 ] && what="Rp1 direct link" || what="tray with $slots slots"
        echo "tray stand-in: $what on $run/COM$port"
        ;;
    button) touch "$run/button" ;;
    detach) touch "$run/detached" ;;
    attach) rm -f "$run/detached" ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop|button|detach|attach [--dir RUN] [--slots N] [--mode tray|rp1] [--port N] [--image FILE.ipx2] [--empty N[,N]]" >&2; exit 2 ;;
esac
