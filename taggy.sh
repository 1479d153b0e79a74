#!/usr/bin/env bash
# Taggy on Debian with Mono.
#   ./taggy.sh test        installs what is missing, starts what the tests need, builds, runs every test
#   ./taggy.sh designer    starts Taggy.Designer
#   ./taggy.sh manager     starts Taggy.Manager
#   ./taggy.sh installer   builds the package layout and starts Taggy.Installer from it (with "disinstalla": uninstall)
set -euo pipefail
RADICE="$(cd "$(dirname "$(readlink -f "$0")")" && pwd)"
cd "$RADICE"
PACCHETTO="$RADICE/build/pacchetto"
export TAGGY_URL_CLOUD="${TAGGY_URL_CLOUD:-http://127.0.0.1:5080}"
export TAGGY_SPOOL="${TAGGY_SPOOL:-/var/spool/taggy}"
export TAGGY_SERVIZI="${TAGGY_SERVIZI:-/var/lib/taggy/servizi}"
TAGGY_MENU="${TAGGY_MENU:-/usr/share/applications}"
export PATH="$RADICE/stubs/native:$PATH"
export DOTNET_CLI_TELEMETRY_OPTOUT=1 DOTNET_NOLOGO=1

porta_aperta() { (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
attendi_porta() { for _ in $(seq 1 60); do porta_aperta "$1" && return 0; sleep 0.5; done; echo "nothing listens on port $1" >&2; return 1; }

installa() {
  local mancanti=()
  for p in mono-complete xvfb xauth firebird3.0-server cups gcc libcrypt-dev python3; do
    dpkg -s "$p" >/dev/null 2>&1 || mancanti+=("$p")
  done
  if [ ${#mancanti[@]} -gt 0 ]; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q "${mancanti[@]}"
  fi
}

avvia_servizi() {
  # The folders that Utility_Module.TrovaOCrea_CartellaProgramma would make with an ACL: all users may modify.
  mkdir -p /usr/share/Taggy/Taggy_Comune /usr/share/Taggy/PosizioniFinestre/Taggy_Designer "$TAGGY_SPOOL" "$TAGGY_SERVIZI"
  chmod -R a+rwX /usr/share/Taggy "$TAGGY_SPOOL"

  # Firebird, with the SYSDBA password that Utility_Module.Connetti_XPO connects with (Taggy.Module's default setting).
  if ! porta_aperta 3050; then
    mkdir -p /run/firebird3.0 && chown firebird:firebird /run/firebird3.0
    su -s /bin/sh firebird -c "/usr/sbin/fbguard -daemon -forever"
    attendi_porta 3050
  fi
  local prova=/tmp/taggy_prova_$$.fdb
  if ! printf "create database 'localhost:%s' user 'SYSDBA' password 'masterkey';\ndrop database;\n" "$prova" | isql-fb -q >/dev/null 2>&1; then
    local casuale
    casuale=$(sed -n 's/^ISC_PASSWORD="\{0,1\}\([^"]*\)"\{0,1\}$/\1/p' /etc/firebird/3.0/SYSDBA.password)
    printf "create database 'localhost:%s' user 'SYSDBA' password '%s';\nalter user SYSDBA password 'masterkey';\ncommit;\ndrop database;\n" "$prova" "$casuale" | isql-fb -q
  fi

  # CUPS with a raw queue for the labels.
  # (a socket or lock file may be left from a scheduler or display that is no longer running, or not yet reaped)
  if ! lpstat -r 2>/dev/null | grep -q 'is running'; then
    rm -f /run/cups/cups.sock
    cupsd
    for _ in $(seq 1 60); do lpstat -r 2>/dev/null | grep -q 'is running' && break; sleep 0.5; done
  fi
  lpstat -p Taggy_ZPL >/dev/null 2>&1 || lpadmin -p Taggy_ZPL -E -v socket://127.0.0.1:9100

  # The sign-in and licence service stand-in.
  if ! porta_aperta "${TAGGY_URL_CLOUD##*:}"; then
    nohup python3 stubs/cloud/cloud_server.py "${TAGGY_URL_CLOUD##*:}" >/tmp/taggy_cloud.log 2>&1 &
    attendi_porta "${TAGGY_URL_CLOUD##*:}"
  fi

  # A display.
  if [ -z "${DISPLAY:-}" ]; then
    export DISPLAY=:99
    ps -o stat= -p $(cat /tmp/.X99-lock 2>/dev/null) 2>/dev/null | grep -qv Z || { rm -f /tmp/.X99-lock /tmp/.X11-unix/X99; nohup Xvfb :99 -screen 0 1600x1000x24 >/tmp/taggy_xvfb.log 2>&1 & sleep 1; }
  fi
}

compila() {
  dotnet build Taggy.slnx -c Release -v q -nologo
  dotnet build tests/Taggy.Tests/Taggy.Tests.csproj -c Release -v q -nologo
  mkdir -p build/native
  gcc -shared -fPIC -o build/native/libwinspool.Drv.so stubs/native/winspool.c -l:libcups.so.2
  gcc -shared -fPIC -o build/native/libadvapi32.so stubs/native/advapi32.c -lcrypt
  gcc -shared -fPIC -o build/native/libkernel32.so stubs/native/kernel32.c

  # The package layout that the installer copies from.
  rm -rf "$PACCHETTO" && mkdir -p "$PACCHETTO/Taggy.Servizio"
  for p in Taggy.Designer Taggy.Manager Taggy.Installer; do
    cp -r "$p/bin/Release/net48" "$PACCHETTO/$p"
    cp build/native/*.so "$PACCHETTO/$p/"
  done
  cp Taggy.Installer/pacchetto/taggy.ico stubs/firebird/Firebird-4.0.5.3140-0-x64.exe "$PACCHETTO/"

  # The tests run from a folder of the layout, as the installer does, with xunit's console runner.
  cp -r tests/Taggy.Tests/bin/Release/net48 "$PACCHETTO/Taggy.Test"
  local pacchetti
  pacchetti=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
  cp "$pacchetti"/xunit.runner.console/2.9.3/tools/net48/* build/native/*.so "$PACCHETTO/Taggy.Test/"
}

case "${1:-}" in
  test)
    installa; avvia_servizi; compila
    mono "$PACCHETTO/Taggy.Test/xunit.console.exe" "$PACCHETTO/Taggy.Test/Taggy.Tests.dll" -noappdomain -parallel none ;;
  designer)
    installa; avvia_servizi; compila
    mono "$PACCHETTO/Taggy.Designer/Taggy.Designer.exe" ;;
  manager)
    installa; avvia_servizi; compila
    mono "$PACCHETTO/Taggy.Manager/Taggy.Manager.exe" ;;
  installer)
    installa; avvia_servizi; compila
    # Mono has no Start-menu folder (CommonPrograms is empty): the installer puts its Taggy shortcuts
    # folder in the current one, this menu folder.
    mkdir -p "$TAGGY_MENU" && cd "$TAGGY_MENU"
    mono "$PACCHETTO/Taggy.Installer/Taggy.Installer.exe" "${@:2}" ;;
  *)
    sed -n '2,6p' "$0"; exit 2 ;;
esac
