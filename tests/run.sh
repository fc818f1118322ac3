#!/usr/bin/env bash
# Builds the tunnel program, then runs it as a user does, in a temporary folder.
set -u
src="$(cd "$(dirname "$0")/../src" && pwd)"
dotnet build "$src" >/dev/null || { echo "build failed"; echo "0 passed, 1 failed"; exit 1; }
out="$src/bin/Debug/net10.0"
cd "$(mktemp -d)"
log='C:\ProgramData\PrinovexVPN\tunnel_debug.log'
passed=0 failed=0

run() { rm -f "$log"; "$@" >/dev/null 2>&1; code=$?; }
has() { grep -qF -- "$1" "$log"; }
check()
{
    if eval "$2"; then passed=$((passed + 1)); else failed=$((failed + 1)); echo "FAIL: $1"; fi
}

cat > good.conf <<'CONF'
[Interface]
PrivateKey = SECRET1
Address = 10.8.0.2/32
[Peer]
PublicKey = PUBLIC1
  presharedkey=SECRET2
Endpoint = 127.0.0.1:51820
CONF
printf '[Interface]\nAddress = 10.8.0.2/32\n[Peer]\nPrivateKey = X\n' > refused.conf

# Jobs 1 and 2: the tunnel runs, and its log shows the run with both keys redacted
run "$out/PrinovexVPN.Tunnel" good.conf
check "good config exits 0" '[ $code = 0 ] && has "WireGuardTunnelService returned: True"'
check "log redacts keys" 'has "PrivateKey = <redacted>" && has "  presharedkey= <redacted>" && ! has SECRET &&
    has "PublicKey = PUBLIC1" && has "Endpoint = 127.0.0.1:51820" && has "tunnel.dll (exists=True)"'

# Job 3: the error paths
run "$out/PrinovexVPN.Tunnel"
check "no argument exits 1" '[ $code = 1 ] && has "ERROR: No config path argument"'
run "$out/PrinovexVPN.Tunnel" missing.conf
check "missing file exits 2" '[ $code = 2 ] && has "ERROR: Config file not found"'
run "$out/PrinovexVPN.Tunnel" refused.conf
check "refused config exits 3" '[ $code = 3 ] && has "WireGuardTunnelService returned: False"'
cp -r "$out" copy && rm copy/tunnel.dll
run copy/PrinovexVPN.Tunnel good.conf
check "absent tunnel.dll exits 3" '[ $code = 3 ] && has EXCEPTION'

echo "$passed passed, $failed failed"
[ $failed = 0 ]
