#!/usr/bin/env bash
# Stand-in for a printer: a private CUPS scheduler (Debian cups-daemon, cups-client) with one raw
# queue, "Labels", the default, whose backend (stubs/printer/tofile) writes every job to a file.
# Mono's System.Drawing.Printing finds printers through CUPS only, and without one even a print
# preview fails ("No printers are installed").
#   stubs/printer.sh start [--dir RUN]    printed jobs land in RUN/printed/<job>.ps
#   stubs/printer.sh stop [--dir RUN]
# Programs and tests reach it with CUPS_SERVER=RUN/printer/cups.sock in their environment.
here="$(cd "$(dirname "$0")" && pwd)"
action="$1"; shift
run="$here/../run"
while [ $# -gt 0 ]; do
    case "$1" in
        --dir) run="$2"; shift 2 ;;
        *) echo "unknown option $1" >&2; exit 2 ;;
    esac
done
mkdir -p "$run" && run="$(cd "$run" && pwd)"
cups="$run/printer"

stop() {
    if [ -f "$cups/cupsd.pid" ]; then
        pid="$(cat "$cups/cupsd.pid")"
        kill "$pid" 2>/dev/null
        for i in $(seq 50); do kill -0 "$pid" 2>/dev/null || break; sleep 0.1; done
        rm -f "$cups/cupsd.pid"
    fi
}

case "$action" in
    start)
        stop
        rm -rf "$cups"
        mkdir -p "$cups/spool" "$cups/state" "$cups/cache" "$cups/bin/backend" "$cups/bin/filter" "$run/printed"
        chmod 777 "$run/printed"
        cp "$here/printer/tofile" "$cups/bin/backend/"
        ln -s /usr/lib/cups/daemon "$cups/bin/daemon"
        printf 'Listen %s/cups.sock\nLogLevel warn\n<Location />\n  Order allow,deny\n  Allow all\n</Location>\n' "$cups" >"$cups/cupsd.conf"
        {
            echo "FileDevice No"
            for d in ServerRoot:"" RequestRoot:/spool TempDir:/spool StateDir:/state CacheDir:/cache ServerBin:/bin; do
                echo "${d%%:*} $cups${d#*:}"
            done
            echo "ErrorLog $cups/error_log"
            echo "AccessLog $cups/access_log"
            echo "PageLog $cups/page_log"
            # run as root, the scheduler hands jobs to an unprivileged user
            [ "$(id -u)" = 0 ] && printf 'User nobody\nGroup nogroup\nSystemGroup root\n'
        } >"$cups/cups-files.conf"
        cupsd -f -c "$cups/cupsd.conf" -s "$cups/cups-files.conf" >"$cups/cupsd.log" 2>&1 &
        echo $! >"$cups/cupsd.pid"
        for i in $(seq 50); do [ -S "$cups/cups.sock" ] && break; sleep 0.1; done
        export CUPS_SERVER="$cups/cups.sock"
        lpadmin -p Labels -E -v "tofile:$run/printed" -m raw 2>/dev/null && lpadmin -d Labels \
            || { cat "$cups/cupsd.log" "$cups/error_log" >&2; stop; exit 1; }
        echo "printer stand-in: queue Labels printing to $run/printed; CUPS_SERVER=$cups/cups.sock"
        ;;
    stop) stop ;;
    *) echo "usage: $0 start|stop [--dir RUN]" >&2; exit 2 ;;
esac
