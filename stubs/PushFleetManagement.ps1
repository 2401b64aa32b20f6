# Stand-in for the maker's PushFleetManagement.ps1, which drives the mobile
# server's update push to the fleet of mobile computers and is not rebuilt.
# It takes the five parameters that ORICopyUtility.RunPowerShell passes and
# writes out what it was given.
param(
    [string]$mobileServerInstallLocationStr,
    [string]$prodFleetManagerPushBool,
    [string]$mobileServerNameStr,
    [string]$policeInstallStr,
    [string]$fireInstallStr
)

Write-Output "mobileServerInstallLocationStr: $mobileServerInstallLocationStr"
Write-Output "prodFleetManagerPushBool: $prodFleetManagerPushBool"
Write-Output "mobileServerNameStr: $mobileServerNameStr"
Write-Output "policeInstallStr: $policeInstallStr"
Write-Output "fireInstallStr: $fireInstallStr"
