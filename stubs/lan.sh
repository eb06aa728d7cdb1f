#!/bin/bash
# Stand-in for a LAN, for trying discovery on one machine (run as root). It makes a bridge in a
# namespace of its own, a namespace for the client and one for each stand-in host, joined by veth
# pairs on 10.77.0.0/24, starts the stand-in host (StandInHost.exe, built first with
# `dotnet build stubs`) in each host namespace, and runs COMMAND in the client's namespace.
# Broadcasts stay inside these namespaces.
#   stubs/lan.sh HOSTS ADDRESSES COMMAND...  HOSTS 1 or 2 stand-in hosts, ADDRESSES 1 or 2 for
#                                            the client; undoes the LAN when COMMAND ends
#   stubs/lan.sh down                        undoes what a run left behind
# In the client's namespace STANDIN_HOST and STANDIN_ADDRESS name the first stand-in host.
set -u
stubs=$(dirname "$0")

down()
{
    for ns in lan-client lan-host1 lan-host2 lan-bridge; do
        ip netns pids $ns 2>/dev/null | xargs -r kill 2>/dev/null
        ip netns del $ns 2>/dev/null
        rm -rf /etc/netns/$ns
    done
}

# Joins namespace $1 to the bridge, with address $2, its loopback up and a default route on its
# link so that the broadcast has a way out.
join()
{
    ip netns add $1
    ip -n lan-bridge link add $1 type veth peer name eth0 netns $1
    ip -n lan-bridge link set $1 master br0 up
    ip -n $1 addr add $2/24 dev eth0
    ip -n $1 link set lo up
    ip -n $1 link set eth0 up
    ip -n $1 route add default dev eth0
    # The hosts file names each stand-in host and maps this machine's own host name, and the
    # empty resolv.conf keeps lookups to that file.
    mkdir -p /etc/netns/$1
    echo "$hosts" > /etc/netns/$1/hosts
    : > /etc/netns/$1/resolv.conf
}

down
[ "${1:-}" = down ] && exit 0
if [ $# -lt 3 ]; then
    sed -n '2,9p' "$0"
    exit 2
fi
hostCount=$1
addressCount=$2
shift 2
trap down EXIT

hosts="127.0.0.1 localhost
10.77.0.2 $(hostname)
10.77.0.11 standin1
10.77.0.12 standin2"
ip netns add lan-bridge
ip -n lan-bridge link add br0 type bridge
ip -n lan-bridge link set br0 up
join lan-client 10.77.0.2
if [ "$addressCount" = 2 ]; then
    ip -n lan-client addr add 10.77.0.3/24 dev eth0
fi
for i in $(seq "$hostCount"); do
    join lan-host$i 10.77.0.1$i
    ip netns exec lan-host$i mono "$stubs/bin/Debug/net48/StandInHost.exe" > /tmp/lan-host$i.log 2>&1 &
done
sleep 1
STANDIN_HOST=standin1 STANDIN_ADDRESS=10.77.0.11 ip netns exec lan-client "$@"
