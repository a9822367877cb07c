# Builds the stand-ins in stubs/ and starts and stops the SQL Server one; sourced by run.sh and test.sh.
stubs_dir=$(cd "$(dirname "${BASH_SOURCE[0]}")" && pwd)
kernel32_stub="$stubs_dir/kernel32/bin/libkernel32stub.so"

build_stubs() {
    mkdir -p "$stubs_dir/kernel32/bin"
    gcc -shared -fPIC -O2 -Wall -o "$kernel32_stub" "$stubs_dir/kernel32/kernel32.c"
    dotnet build "$stubs_dir/SqlServer/SqlServer.csproj" -c Release -nologo -v q
}

# start_sqlserver PORT DATABASE-FILE: starts it in the background and waits until it listens.
start_sqlserver() {
    dotnet "$stubs_dir/SqlServer/bin/Release/net10.0/SqlServer.dll" "$1" "$2" &
    sqlserver_pid=$!
    for _ in $(seq 100); do
        (exec 3<>"/dev/tcp/127.0.0.1/$1") 2>/dev/null && return 0
        sleep 0.2
    done
    echo "the SQL Server stand-in did not start on port $1" >&2
    return 1
}

stop_sqlserver() {
    if [ -n "${sqlserver_pid:-}" ]; then
        kill "$sqlserver_pid" 2>/dev/null || true
        wait "$sqlserver_pid" 2>/dev/null || true
    fi
}
