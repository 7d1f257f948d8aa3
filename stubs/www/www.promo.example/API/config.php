<?xml version="1.0" encoding="utf-8"?>
<config>
    <hzReady>0</hzReady>
    <hzPublisherID></hzPublisherID>
    <appLovinSdkKey></appLovinSdkKey>
    <replaceInterstitialAdWithBanner>0</replaceInterstitialAdWithBanner>
    <moregames>1</moregames>
    <bundleIdAndroid>com.example.chocolateshop</bundleIdAndroid>
    <bundleIdIOS>com.example.chocolateshop</bundleIdIOS>
    <androidPublisherURL>https://play.example/store/apps/dev?id=Example</androidPublisherURL>
    <iosPublisherURL>https://apps.example/developer/example/id0000000000</iosPublisherURL>
</config>
